using System;
using System.Windows.Forms;
using System.Drawing;

namespace meldanix.views.custom.utilities
{
	/// <summary>
	/// Simple utility that animates an integer value given a from and to within a time interval
	/// </summary>
	public class AnimationUtility : IDisposable
	{
		#region Events

		#region Event Handlers

		public delegate void AnimationProgressEvent(object sender, double value);
		public delegate void AnimationFinishedEvent(object sender);

		#endregion

		public event AnimationProgressEvent AnimationProgress;
		public event AnimationFinishedEvent AnimationFinished;

		#endregion

		private double from; /// from value
		private double to; /// to value

		/// <summary>
		/// The value from which this animation starts from
		/// </summary>
		public double From { get { return from; } }

		/// <summary>
		/// The value from which this animation ends with
		/// </summary>
		public double To { get { return to; } }

		private int desiredInterval; /// this is the interval between refreshes in milliseconds
		private double desiredTime; /// the time between from and to in seconds
		private double desiredStep; /// step the value is changed by per iteration

		/// <summary>
		/// The time between the updates (1000ms = 1 second)
		/// </summary>
		public int DesiredInterval { get { return desiredInterval; } }

		/// <summary>
		/// The time intended for the whole animation
		/// </summary>
		public double DesiredTime { get { return desiredTime; } }

		/// <summary>
		/// The step per update
		/// </summary>
		public double DesiredStep { get { return desiredStep; } }

		private bool isRunning;

		/// <summary>
		/// Indicates if the animation is still animating.
		/// </summary>
		public bool IsRunning { get { return isRunning; } }

		private Timer t;
		private double value; /// current value
		private double step; /// signed step the value is changed by per iteration
		private double min; /// the minimum the current value shall ever reach
		private double max; /// the maximum the current value shall ever reach

		/// <summary>
		/// Gets the current value between from and to
		/// (you should only read this within the AnimationProgress-Event)
		/// </summary>
		public double CurrentValue { get { return value; } }

		private object tag;

		/// <summary>
		/// Get / Set custom data (e.g. to know which AnimationUtility in an
		/// AnimationFinished Event just finished
		/// </summary>
		public object Tag { get { return tag; } set { tag = value; } }

		private DateTime startTime;
		private DateTime last;
		private DateTime now;

		/// <summary>
		/// private ctor to force usage via TimeBasedAnimationUtility or StepBasedAnimationUtility
		/// </summary>
		private AnimationUtility()
		{
		}

		/// <summary>
		/// Create a new instance and sets up the interval and the step
		/// automatically based on the given parameters
		/// </summary>
		/// <param name="from">the value to animate from (e.g. 0)</param>
		/// <param name="to">the value to animate to (e.g. 100)</param>
		/// <param name="desiredInterval">the time between each update in ms - use 50 for smooth animations else 100 or more</param>
		/// <param name="desiredTime">the time the whole animation should take in seconds (e.g. for 2 seconds: 2.0)</param>
		public static AnimationUtility TimeBasedAnimationUtility(double from, double to, int desiredInterval, double desiredTime)
		{
			AnimationUtility au = new AnimationUtility();
			au.from = from;
			au.to = to;
			au.desiredInterval = desiredInterval;
			au.desiredTime = desiredTime;
			// Step per tick is the whole distance split into desiredTime*1000/desiredInterval
			// ticks, e.g. 0 to 100 over 2 s at 50 ms gives 100 * 0.025 = 2.5 per tick. A
			// desiredTime of zero gives an infinite or NaN step.
			au.desiredStep = Math.Abs(from - to) * (desiredInterval / 1000d / desiredTime);
			Init(au);
			return au;
		}

		/// <summary>
		///  Create a new instance and sets up the time
		/// automatically based on the given parameters
		/// </summary>
		/// <param name="from">the value to animate from (e.g. 0)</param>
		/// <param name="to">the value to animate to (e.g. 100)</param>
		/// <param name="desiredInterval">the time between each update in ms - use 50 for smooth animations else 100 or more</param>
		/// <param name="desiredStep">the value the current value should be increased by within one interval (normal value)</param>
		public static AnimationUtility StepBasedAnimationUtility(double from, double to, int desiredInterval, double desiredStep)
		{
			AnimationUtility au = new AnimationUtility();
			au.from = from;
			au.to = to;
			au.desiredInterval = desiredInterval;
			au.desiredStep = desiredStep;
			// Time is the number of ticks times the interval, e.g. 0 to 100 with step 2.5 at 50 ms
			// gives 100 * 0.05 / 2.5 = 2 seconds. The stored step is used unsigned; Init gives it
			// its direction.
			au.desiredTime = Math.Abs(from - to) * (desiredInterval / 1000d / desiredStep);
			Init(au);
			return au;
		}

		private static void Init(AnimationUtility au)
		{
			au.min = Math.Min(au.from, au.to);
			au.max = Math.Max(au.from, au.to);

			au.step = au.desiredStep;
			// The step is made negative when animating downwards, so Tick can always add it and
			// Start can pick the starting bound from its sign.
			if (au.from > au.to)
			{
				au.step = -au.step;
			}

			au.t = new Timer();
			// The timer carries its owner in Tag so the shared static Tick handler can find which
			// instance fired.
			au.t.Tag = au;
			au.t.Interval = au.desiredInterval;
			au.t.Tick += new EventHandler(Tick);
		}

		/// <summary>
		/// Starts the animation
		/// </summary>
		public void Start()
		{
			/// initializes the animation and starts the timer

			value = (step > 0) ? min : max;
			// Listeners get the starting value once before the timer runs, so the first frame is
			// drawn without waiting one interval.
			if (AnimationProgress != null)
			{
				AnimationProgress(this, value);
			}
			t.Start();
			// The tick clock is reset after the first progress report, so the first Tick measures
			// elapsed time from this moment.
			startTime = last = now = DateTime.Now;
			isRunning = true;
		}

		/// <summary>
		/// Stops the animation
		/// </summary>
		public void Stop()
		{
			/// stops the timer and call the AnimationFinished Event (if not null)

			t.Stop();
			// IsRunning is cleared before AnimationFinished fires, so a handler may call Start
			// again.
			isRunning = false;
			if (AnimationFinished != null)
			{
				AnimationFinished(this);
			}
		}

		private static void Tick(object sender, EventArgs e)
		{
			/// 1.) dig out which AnimationUtility is animating
			Timer t = sender as Timer;
			AnimationUtility au = t.Tag as AnimationUtility;
			au.last = au.now;
			au.now = DateTime.Now;

			/// 2.) calculate delta time between now and last call - in ms
			double factor = (au.now - au.last).TotalMilliseconds / au.desiredInterval;

			/// 3.) calculate new current value (change with the given value * by factor)
			/// and check bounds
			au.value += au.step * factor;
			// Clamping lands the value exactly on from or to at the end, so listeners always see
			// the final value, even when the scaled step overshoots.
			if (au.value < au.min)
			{
				au.value = au.min;
			}

			if (au.value > au.max)
			{
				au.value = au.max;
			}

			/// 4.) fire AnimationProgress (if != null)
			if (au.AnimationProgress != null)
			{
				au.AnimationProgress(au, au.value);
			}

			/// 5.) check if animation finished, if so call Stop() and exit
			if (au.min >= au.value || au.value >= au.max)
			{
				au.Stop();
				return;
			}
		}

		public void Dispose()
		{
			/// dispose the t (timer) - System.Windows.Forms.Timer is IDisposable
			if (t != null)
			{
				// Nulling the timer makes repeated Dispose calls harmless; Start or Stop after
				// this will throw.
				t.Dispose();
				t = null;
			}
		}
	}

	/// <summary>
	/// Color fade: internally uses AnimationUtility to animate the transistion from
	/// a color to another
	/// (you may use this class for background color highlighting when a control got focus)
	/// </summary>
	public class ColorFadeUtility
	{
		#region Events

		public event ColorFadeProgressEvent ColorFadeProgress;
		public event ColorFadeFinishedEvent ColorFadeFinished;

		#endregion

		private Color from; /// the color we start from
		private Color to; /// the color we animate to
		private Color current; /// the current color
		private int animationInterval; /// interval in milliseconds - lower is smoother
		private double animationTime; /// animation time in seconds
		private AnimationUtility ani;

		/// <summary>
		/// Sets / Gets the color to animate from.
		/// NOTICE: Setting this will call init again and reset all stuff
		/// </summary>
		public Color From
		{
			get
			{
				return from;
			}
			set
			{
				from = value;
				// Each set replaces the animation, so handlers on the old instance keep nothing
				// and a running fade is not stopped by it.
				this.init();
			}
		}

		/// <summary>
		/// Sets / Gets the color to animate to
		/// NOTICE: Setting this will call init again and reset all stuff
		/// </summary>
		public Color To
		{
			get
			{
				return to;
			}
			set
			{
				to = value;
				this.init();
			}
		}

		/// <summary>
		/// The interval in miliseconds between updates
		/// (use 50ms for smooth animation or more for better performance)
		/// NOTICE: This has to be set in ctor
		/// </summary>
		public int AnimationInterval
		{
			get
			{
				return animationInterval;
			}
			set
			{
				// Takes effect only on the next init, i.e. after From or To is set again.
				animationInterval = value;
			}
		}

		/// <summary>
		/// The animation time in seconds (e.g. 0.5 for half a second)
		/// NOTICE: This has to be set in ctor
		/// </summary>
		public double AnimationTime
		{
			get
			{
				return animationTime;
			}
			set
			{
				animationTime = value;
			}
		}

		/// <summary>
		/// Creates a new instance and sets up a new animation utility
		/// </summary>
		/// <param name="from">the color to animate from</param>
		/// <param name="to">the color to animate to</param>
		public ColorFadeUtility(Color from, Color to, int animationInterval, double animationTime)
		{
			this.from = from;
			this.to = to;
			this.animationInterval = animationInterval;
			this.animationTime = animationTime;
			this.init();
		}

		/// <summary>
		/// Starts the animation
		/// </summary>
		public void Start()
		{
			// Restarting while running stops first, which raises ColorFadeFinished for the
			// interrupted fade.
			if (ani != null && ani.IsRunning)
			{
				ani.Stop();
			}
			current = from;
			ani.Start();
		}

		/// <summary>
		/// Stops the animation
		/// </summary>
		public void Stop()
		{
			ani.Stop();
		}

		/// <summary>
		/// Combines the the two colors left and right.
		/// A 100% fadeout will cause the complete left color, 100% fadein the right one.
		/// </summary>
		/// <param name="left">color left</param>
		/// <param name="right">color right</param>
		/// <param name="distance">A FadeDistance of 0 or LeftColorFadeout causes the combination to be left, a distance of 1 or RightColorFadeout the right color</param>
		/// <exception cref="ArgumentException">When distance is not between 0 and 1</exception>
		public static Color Combine(Color left, Color right, double distance)
		{
			if (distance < 0 || distance > 1)
			{
				throw new ArgumentException("Distance must be between 0 and 1", "distance");
			}

			// Each channel is a linear blend, e.g. R 0 to 200 at distance 0.25 gives 0*0.75 +
			// 200*0.25 = 50. The cast truncates, and the result stays within 0 to 255 because both
			// inputs do.
			double left_distance = 1 - distance;
			double right_distance = distance;
			return Color.FromArgb(
					(int)(left.A * left_distance + right.A * right_distance),
					(int)(left.R * left_distance + right.R * right_distance),
					(int)(left.G * left_distance + right.G * right_distance),
					(int)(left.B * left_distance + right.B * right_distance)
			);
		}

		private void init()
		{
			// The fade runs a 0 to 1 value that is used directly as the blend distance in Combine,
			// which demands that range.
			ani = AnimationUtility.TimeBasedAnimationUtility(0, 1.0, animationInterval, animationTime);
			ani.AnimationProgress += new AnimationUtility.AnimationProgressEvent(ani_AnimationProgress);
			ani.AnimationFinished += new AnimationUtility.AnimationFinishedEvent(ani_AnimationFinished);
		}

		private void ani_AnimationProgress(object sender, double value)
		{
			/// recreate current color and call ProgressEvent again
			if (ColorFadeProgress != null)
			{
				// current is only updated while someone listens to ColorFadeProgress.
				current = ColorFadeUtility.Combine(from, to, value);
				if (ColorFadeProgress != null)
				{
					ColorFadeProgress(this, current);
				}
			}
		}

		private void ani_AnimationFinished(object sender)
		{
			if (ColorFadeFinished != null)
			{
				ColorFadeFinished(this);
			}
		}
	}
}
