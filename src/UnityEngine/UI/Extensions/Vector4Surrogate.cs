/*
 * Lets serializers store a Vector4 as four named float entries and rebuild it from them.
 */
using System.Runtime.Serialization;

namespace UnityEngine.UI.Extensions
{
	/**
	 * serialization surrogate for Vector4 values
	 */
	public sealed class Vector4Surrogate : ISerializationSurrogate
	{
		// write vector components
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			Vector4 _vector = (Vector4)obj;
			info.AddValue("x", _vector.x);
			info.AddValue("y", _vector.y);
			// Entries are read back by name, so the w-before-z order does not matter.
			info.AddValue("w", _vector.w);
			info.AddValue("z", _vector.z);
		}

		// read vector components
		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// Vector4 is a struct, so the edited copy must be returned for the result to take
			// effect.
			Vector4 _vector = (Vector4)obj;
			_vector.x = (float)info.GetValue("x", typeof(float));
			_vector.y = (float)info.GetValue("y", typeof(float));
			_vector.w = (float)info.GetValue("w", typeof(float));
			_vector.z = (float)info.GetValue("z", typeof(float));
			obj = _vector;
			return obj;
		}
	}
}
