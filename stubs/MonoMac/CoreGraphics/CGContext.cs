// Stand-in for MonoMac (MonoMac.CoreGraphics): a drawing context that keeps its graphics state (the rotation of its
// transform, saved and restored) but paints nothing.
using System;
using System.Collections.Generic;

namespace MonoMac.CoreGraphics
{
	public class CGContext : IDisposable
	{
		float rotation;
		readonly Stack<float> saved = new Stack<float>();

		public void SaveState() { saved.Push(rotation); }

		public void RestoreState()
		{
			if (saved.Count > 0)
				rotation = saved.Pop();
		}

		/// <summary>Turns the user space by angle radians.</summary>
		public void RotateCTM(float angle) { rotation += angle; }

		public void Dispose() { }
	}
}
