/*
 * Holds small serializable settings objects that keep their own fields in range, a MonoBehaviour
 * base class, and enum flag helpers. CurvyVectorRelative and CurvyVector store a position and a
 * direction of +1 or -1, and CurvyRange stores From and To. Each clamps through Validate, to 0..1
 * in relative mode or to an upper bound held in MaxDistance otherwise. CurvyDistribution holds
 * step, angle and minimum-distance settings whose Validate applies lower floors. EnumExt works by
 * converting enum values to unsigned 64-bit integers and parsing the results back.
 */
using FluffyUnderware.Curvy.Utils;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FluffyUnderware.Curvy {
	[Serializable]
	public class CurvyVectorRelative {
		/// <summary>
		/// Written directly by the copy constructors, which therefore skip Validate.
		/// </summary>
		[SerializeField]
		internal float m_Position;
		
		[SerializeField]
		internal int m_Direction = 1;
		
		public CurvyVectorRelative() {
		}
		
		public CurvyVectorRelative(CurvyVectorRelative org) {
			this.m_Position = org.m_Position;
			this.m_Direction = org.m_Direction;
		}
		
		/// <summary>
		/// Direction is assigned first; Position only validates when the value differs from the
		/// default 0, so (1.5, 1) stores 1.
		/// </summary>
		public CurvyVectorRelative(float position, int direction) {
			this.Direction = direction;
			this.Position = position;
		}
		
		public float Position {
			get { 
				return this.m_Position; 
			}
			set {
				// Validation runs only on a change, so an out-of-range value written straight to
				// m_Position stays until Validate is called.
				if(this.m_Position != value) {
					this.m_Position = value;
					this.Validate();
				}
			}
		}
		
		public int Direction {
			get {
				return this.m_Direction;
			}
			set {
				// Any positive input is stored as 1, and zero or negative as -1; for example, 5
				// gives 1 and 0 gives -1.
				if(value != this.m_Direction) {
					if(value > 0) {
						this.m_Direction = 1;
					} else {
						this.m_Direction = -1;
					}
				}
			}
		}
		
		/// <summary>
		/// Virtual so CurvyVector can replace the 0..1 clamp with its MaxDistance bound; the
		/// Position setter calls it polymorphically.
		/// </summary>
		public virtual void Validate() {
			this.m_Position = Mathf.Clamp01(this.m_Position);
		}
		
	}
	
	[Serializable]
	public class CurvyVector : CurvyVectorRelative {
		/// <summary>
		/// -1 selects the relative 0..1 clamp; any other value is the upper bound of the absolute
		/// clamp.
		/// </summary>
		public float MaxDistance;
		
		public CurvyVector() {
			this.MaxDistance = -1f;
		}
		
		public CurvyVector(CurvyVector org) {
			this.MaxDistance = org.MaxDistance;
			this.m_Position = org.m_Position;
			this.m_Direction = org.m_Direction;
		}
		
		public CurvyVector(float position, int direction) : 
				this(position, direction, -1f) {
		}
		
		/// <summary>
		/// MaxDistance is set before Position because the setter calls the overridden Validate,
		/// which reads it; (12, 1, 10) stores 10.
		/// </summary>
		public CurvyVector(float position, int direction, float maxDistance) {
			this.MaxDistance = maxDistance;
			this.Direction = direction;
			this.Position = position;
		}
		
		public void Absolute(float maxDistance) {
			this.MaxDistance = maxDistance;
			this.Validate();
		}
		
		/// <summary>
		/// Revalidating on the switch means a position of 7 from absolute mode becomes 1.
		/// </summary>
		public void Relative() {
			this.MaxDistance = -1f;
			this.Validate();
		}
		
		public void Validate(float maxDistance) {
			this.MaxDistance = maxDistance;
			this.Validate();
		}
		
		public override void Validate() {
			// Exact comparison, so only -1 itself selects the relative clamp.
			if(this.MaxDistance == -1f) {
				base.Validate();
			} else {
				this.m_Position = Mathf.Clamp(this.m_Position, 0f, this.MaxDistance);
			}
		}
		
	}
	
	[Serializable]
	public class CurvyRange {
		public enum RangeMode {			
			//each RangeMode is being serialized, if you need to support loading existed field data you should explicitly specify a new field value, i.e. (from 2.0 to 2.1): Absolute=5
			Relative,			
			Absolute,
			NonLinear
		}		
		public RangeMode Mode = RangeMode.Relative;
		public float From;
		public float To;
		/// <summary>
		/// Read by Validate only in Absolute mode, and not part of Equals or the hash.
		/// </summary>
		public float MaxDistance;
		
		public CurvyRange() {
			this.Mode = RangeMode.Relative;
			this.From = 0f;
			this.To = 1f;
		}
				
		public CurvyRange(RangeMode mode, float from, float to) {
			this.Mode = mode;
			this.From = from;
			this.To = to;
		}
				
		public float Length {
			get {
				return (this.To-this.From);
			}
		}
		
		/// <summary>
		/// The factories validate immediately; the constructors do not.
		/// </summary>
		public static CurvyRange Relative(float from, float to) {
			CurvyRange result = new CurvyRange(RangeMode.Relative, from, to);
			result.Validate();
			return result;
		}
		
		public static CurvyRange Absolute(float from, float to) {
			CurvyRange result = new CurvyRange(RangeMode.Absolute, from, to);
			result.Validate();
			return result;
		}
		
		public static CurvyRange NonLinear(float from, float to) {
			CurvyRange result = new CurvyRange(RangeMode.NonLinear, from, to);
			result.Validate();
			return result;
		}
		
		public void Validate(float maxDistance) {
			MaxDistance = maxDistance;
			Validate();
		}
		
		/// <summary>
		/// Clamps From at 0, caps To at MaxDistance in Absolute mode or both ends at 1 otherwise,
		/// then raises To to From so Length is never negative. For example, Relative 0.5..0.3
		/// becomes 0.5..0.5, and Absolute 2..15 with MaxDistance 10 becomes 2..10.
		/// </summary>
		public void Validate() {
			if(this.From < 0f) {
				this.From = 0f;
			}
			if(this.Mode == RangeMode.Absolute) {
				if(this.To > this.MaxDistance) {
					this.To = this.MaxDistance;
				}
			} else {
				if(this.From > 1f) {
					this.From = 1f;
				}
				if(this.To > 1f) {
					this.To = 1f;
				}
			}
			if(this.To < this.From) {
				this.To = this.From;
			}
		}
		
		public override bool Equals(object obj) {
			if(obj == null) {
				return false;
			}
			CurvyRange comp = (obj as CurvyRange);
			if(comp == null) {
				return false;
			}
			return this.Equals(comp);
		}
		
		/// <summary>
		/// Floats are compared with Mathf.Approximately, and the argument must be non-null; the
		/// object overload filters out null and other types first.
		/// </summary>
		public bool Equals(CurvyRange with) {
			return ((this.Mode == with.Mode) 
						&& (Mathf.Approximately(this.From, with.From) 
						&& Mathf.Approximately(this.To, with.To)));
		}
		
		public override int GetHashCode() {
			return new HashTuple<RangeMode, float, float>(this.Mode, this.From, this.To).GetHashCode();
		}
		
	}
	
	[Serializable]
	public class CurvyDistribution {
		public enum DistributionMode {			
			NonLinear,
			Distance,			
			Adaptive			
		}
		public DistributionMode Mode = DistributionMode.Distance;
		public float Step;
		public float MinDistance;
		public float Angle;
		
		public CurvyDistribution() {
			this.Mode = DistributionMode.Distance;
			this.Step = 1f;
			this.MinDistance = 0.2f;
			this.Angle = 5f;
		}
		
		public CurvyDistribution(DistributionMode mode, float step, float angle, float minDistance) {
			this.Mode = mode;
			this.Step = step;
			this.MinDistance = minDistance;
			this.Angle = angle;
		}
		
		public static CurvyDistribution NonLinear(float step) {
			// Argument order is step, angle, minDistance, so these get angle 0 and minimum
			// distance 5; unlike CurvyRange's factories, none of these call Validate.
			return new CurvyDistribution(DistributionMode.NonLinear, step, 0f, 5f);
		}
		
		public static CurvyDistribution Distance(float step) {
			return new CurvyDistribution(DistributionMode.Distance, step, 0f, 5f);
		}
		
		public static CurvyDistribution Adaptive(float angle, float minDistance) {
			// Step stays -1 until Validate raises it to 0.0001.
			return new CurvyDistribution(DistributionMode.Adaptive, -1f, angle, minDistance);
		}
		
		/// <summary>
		/// Applies lower floors only: a negative Angle that is not near zero passes unchanged.
		/// </summary>
		public void Validate() {
			if(Mathf.Approximately(0f, this.Angle)) {
				this.Angle = 0.001f;
			}
			if(this.MinDistance < 0.001f) {
				this.MinDistance = 0.001f;
			}
			if(this.Step < 0.0001f) {
				this.Step = 0.0001f;
			}
		}
		
		public bool Equals(CurvyDistribution with) {
			return ((this.Mode == with.Mode) && Mathf.Approximately(this.Step, with.Step) && Mathf.Approximately(this.Angle, with.Angle) && Mathf.Approximately(this.MinDistance, with.MinDistance));
		}
		
		public override int GetHashCode() {
			return new HashTuple<DistributionMode, float, float, float>(this.Mode, this.Step, this.MinDistance, this.Angle).GetHashCode();
		}
		
	}
	
	[ExecuteInEditMode]
	public class CurvyComponent : MonoBehaviour {
		public delegate void CurvyComponentEvent(CurvyComponent sender);
		
		[Label(Tooltip="Determines when to update")]
		public CurvyUpdateMethod UpdateIn;
		private Transform mTransform;
		
		public Transform Transform {
			get {
				// Unity's bool conversion treats an unset or destroyed reference as false, so the
				// cache refetches transform in either case.
				if(!this.mTransform) {
					this.mTransform = this.transform;
				}
				return this.mTransform;
			}
		}
		
		public float DeltaTime {
			get {
				return CurvyUtility.DeltaTime;
			}
		}
		
		public virtual void EditorUpdate() {
			CurvyUtility.SetEditorTiming();
		}
		
		/// <summary>
		/// The base version does nothing and returns false.
		/// </summary>
		public virtual bool Initialize() {
			return false;
		}
		
	}
	
	public static class EnumExt
    {
        /// <summary>
        /// True when at least one flag has all its bits set in variable; variable 3 with flag 2
        /// gives 3 &amp; 2 == 2, true, and a defined flag of 0 always matches.
        /// </summary>
        public static bool HasFlag(this Enum variable, params Enum[] flags)
        {
            // An empty array throws ArgumentNullException; each flag checked before a match must
            // be a defined value of variable's type, or ArgumentException is thrown.
            if (flags.Length == 0)
            {
                throw new ArgumentNullException("flags");
            }
            Type type = variable.GetType();
            for (int i = 0; i < flags.Length; i++)
            {
                if (!Enum.IsDefined(type, flags[i]))
                {
                    throw new ArgumentException(string.Format("Enumeration type mismatch.  The flag is of type '{0}', was expecting '{1}'.", flags[i].GetType(), type));
                }
                ulong num = Convert.ToUInt64(flags[i]);
                if ((Convert.ToUInt64(variable) & num) == num)
                {
                    return true;
                }
            }
            return false;
        }

        public static T Set<T>(this Enum value, T append)
        {
            return Set<T>(value, append, true);
        }

        public static T Set<T>(this Enum value, T append, bool OnOff)
        {
            if (append == null)
            {
                throw new ArgumentNullException("append");
            }
            Type type = value.GetType();
            if (OnOff)
            {
                // Combines bits as ulong and parses the decimal string back into the enum type; 1
                // set with 4 gives "5". The cast requires T to be that enum or a base such as
                // object.
                return (T)Enum.Parse(type, (Convert.ToUInt64(value) | Convert.ToUInt64(append)).ToString());
            }
            return (T)Enum.Parse(type, (Convert.ToUInt64(value) & ~Convert.ToUInt64(append)).ToString());
        }

        /// <summary>
        /// ORs every named value into the start value; for members 1, 2 and 4 starting at 1, the
        /// result is 7.
        /// </summary>
        public static T SetAll<T>(this Enum value)
        {
            Type type = value.GetType();
            object result = value;
            string[] names = Enum.GetNames(type);
            foreach (string str in names)
            {
                result = Set<object>((Enum)result, Enum.Parse(type, str));
            }
            return (T)result;
        }
    }
	
}
