/*
 * Declares Unity property attributes that can each be placed once on a field and are inherited by
 * subclasses. They hold only data: a tooltip, a missing-source message, or minimum and maximum
 * bounds. Any behavior is left to whatever editor code reads them.
 */
using System;

namespace FluffyUnderware.Curvy {
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
	public class PCModuleSelectorAttribute : UnityEngine.PropertyAttribute {
		/// <summary>
		/// Initialized here, so usages that don't assign it by named argument get this text.
		/// </summary>
		public string MissingMessage = "Source missing";
		
		public PCModuleSelectorAttribute() {
		}
	}
	
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
	public class NetworkNodeSelectorAttribute : UnityEngine.PropertyAttribute {
		public string Tooltip;
		
		public NetworkNodeSelectorAttribute(string tooltip) {
			this.Tooltip = tooltip;
		}
	}
	
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
	public class NetworkEdgeSelectorAttribute : UnityEngine.PropertyAttribute {
		public string Tooltip;
		
		public NetworkEdgeSelectorAttribute(string tooltip) {
			this.Tooltip = tooltip;
		}
	}
	
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
	public class PositiveAttribute : UnityEngine.PropertyAttribute {
		public string Tooltip;
		
		/// <summary>
		/// Leaves Tooltip null.
		/// </summary>
		public PositiveAttribute() {
		}
		
		public PositiveAttribute(string tooltip) {
			this.Tooltip = tooltip;
		}
	}
	
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
	public class RangeExAttribute : UnityEngine.PropertyAttribute {
		public string Tooltip;
		public float Min;
		public float Max;
		
		/// <summary>
		/// Stores both bounds exactly as given, without reordering them; Tooltip stays null.
		/// </summary>
		public RangeExAttribute(float min, float max) {
			this.Min = min;
			this.Max = max;
		}
		
		public RangeExAttribute(float min, float max, string tooltip) {
			this.Min = min;
			this.Max = max;
			this.Tooltip = tooltip;
		}

	}
	
}
