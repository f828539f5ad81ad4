// Stand-in for the render pipeline's volumes (UnityEngine.Rendering Volume, VolumeProfile,
// VolumeComponent, VolumeParameter): nothing is rendered; the profile's overrides keep their
// values. Reading Volume.profile gives the volume its own copy of sharedProfile, as in Unity.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Rendering
{
	public class Volume : MonoBehaviour
	{
		public VolumeProfile sharedProfile;
		private VolumeProfile myProfile;

		public VolumeProfile profile
		{
			get
			{
				if (myProfile == null && sharedProfile != null)
				{
					myProfile = sharedProfile.Copy();
				}
				return myProfile;
			}
		}
	}

	public class VolumeProfile : Object
	{
		public List<VolumeComponent> components = new List<VolumeComponent>();

		public bool TryGet<T>(out T component) where T : VolumeComponent
		{
			component = components.OfType<T>().FirstOrDefault();
			return component != null;
		}

		internal VolumeProfile Copy()
		{
			return new VolumeProfile { name = name, components = components.Select(c => c.Copy()).ToList() };
		}
	}

	public class VolumeComponent : Object
	{
		internal VolumeComponent Copy()
		{
			var copy = (VolumeComponent)MemberwiseClone();
			foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(this) is VolumeParameter parameter)
				{
					field.SetValue(copy, parameter.Copy());
				}
			}
			return copy;
		}
	}

	public abstract class VolumeParameter
	{
		internal VolumeParameter Copy() => (VolumeParameter)MemberwiseClone();
	}

	public class VolumeParameter<T> : VolumeParameter
	{
		public T value { get; set; }
	}
}
