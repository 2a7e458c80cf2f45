// Stand-in for the native hardware model's object identity: a pointer the wrappers of 016/018 hold
// (ahm.Unit*, ahm.Properties*...) is the handle of a simulated device object of SimDevice.cs/SimCamera.cs.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ahm
{
	public static unsafe class Native
	{
		static readonly Dictionary<object, System.IntPtr> handles = new Dictionary<object, System.IntPtr>();

		/// <summary>The one pointer of a simulated object (null for null).</summary>
		public static T* Ptr<T>(object o) where T : unmanaged
		{
			if (o == null) return null;
			lock (handles)
			{
				System.IntPtr h;
				if (!handles.TryGetValue(o, out h))
				{
					h = GCHandle.ToIntPtr(GCHandle.Alloc(o));
					handles.Add(o, h);
				}
				return (T*)h;
			}
		}

		/// <summary>A pointer of its own to a simulated object, for an owner that releases it (Free).</summary>
		public static T* New<T>(object o) where T : unmanaged
		{
			return (T*)GCHandle.ToIntPtr(GCHandle.Alloc(o));
		}

		/// <summary>Releases a pointer given by New.</summary>
		public static void Free(void* p)
		{
			GCHandle.FromIntPtr((System.IntPtr)p).Free();
		}

		/// <summary>The simulated object behind a pointer.</summary>
		public static T Obj<T>(void* p) where T : class
		{
			return p == null ? null : (T)GCHandle.FromIntPtr((System.IntPtr)p).Target;
		}
	}
}
