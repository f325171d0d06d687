using UnityEngine;

// Type of the spline based clone builder
public enum SplinePathCloneBuilderMode { CloneIndividual, CloneGroup }
