// Stand-in for MonoMac (MonoMac.CoreAnimation): layers keep their frame; an added animation finishes at once (nothing is drawn).
using System;
using System.Drawing;
using MonoMac.Foundation;

namespace MonoMac.CoreAnimation
{
	public class CALayer : NSObject
	{
		public RectangleF Frame { get; set; }

		/// <summary>There is no render loop: the animation ends as soon as it is added.</summary>
		public void AddAnimation(CAAnimation animation, string key)
		{
			animation.OnStopped(new CAAnimationStateEventArgs());
		}
	}

	public class CAAnimationStateEventArgs : EventArgs
	{
	}

	public class CAAnimation : NSObject
	{
		public event EventHandler<CAAnimationStateEventArgs> AnimationStopped;

		public double Duration { get; set; }
		public bool AutoReverses { get; set; }
		public bool RemovedOnCompletion { get; set; }
		public string FillMode { get; set; }

		internal void OnStopped(CAAnimationStateEventArgs e)
		{
			EventHandler<CAAnimationStateEventArgs> h = AnimationStopped;
			if (h != null)
				h(this, e);
		}
	}

	public class CABasicAnimation : CAAnimation
	{
		public static CABasicAnimation FromKeyPath(string path) { return new CABasicAnimation(); }
		public NSObject From { get; set; }
		public NSObject To { get; set; }
	}

	public static class CAFillMode
	{
		public const string Forwards = "forwards";
		public const string Backwards = "backwards";
	}
}
