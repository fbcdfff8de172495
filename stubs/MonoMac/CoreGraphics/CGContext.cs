// Stand-in for MonoMac (MonoMac.CoreGraphics): a drawing context that keeps its graphics state but paints nothing.
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace MonoMac.CoreGraphics
{
	public class CGContext : IDisposable
	{
		Matrix ctm = new Matrix();
		readonly Stack<Matrix> saved = new Stack<Matrix>();

		public void SaveState() { saved.Push(ctm.Clone()); }

		public void RestoreState()
		{
			if (saved.Count > 0)
				ctm = saved.Pop();
		}

		public void RotateCTM(float angle) { ctm.Rotate((float)(angle * 180.0 / Math.PI)); }

		public void Dispose() { }
	}
}
