// Stand-in for the Silverlight runtime's System.Windows.Media and System.Windows.Threading: colours and brushes are kept, not drawn; the dispatcher runs queued work and timers when its clock is moved on.
using System;
using System.Collections.Generic;
using System.Windows;

namespace System.Windows.Media
{
    /// <summary>
    /// Keeps colours and brushes as plain values; the dispatcher's clock moves only through
    /// Advance.
    /// </summary>
    public record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color(a, r, g, b);
        }
    }

    public static class Colors
    {
        public static Color Green { get; } = Color.FromArgb(255, 0, 128, 0);
        public static Color Blue { get; } = Color.FromArgb(255, 0, 0, 255);
        public static Color Red { get; } = Color.FromArgb(255, 255, 0, 0);
        public static Color Gray { get; } = Color.FromArgb(255, 128, 128, 128);
        public static Color Orange { get; } = Color.FromArgb(255, 255, 165, 0);
    }

    public class LinearGradientBrush
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
    }

    public class GradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> work = new Queue<Action>();
        internal List<DispatcherTimer> Timers { get; } = new List<DispatcherTimer>();
        internal TimeSpan Now { get; private set; }

        public void BeginInvoke(Action action)
        {
            this.work.Enqueue(action);
        }

        /// <summary>
        /// Unlike Silverlight, which runs work on its own loop in real time, this runs queued work,
        /// then fires the earliest timer due by the end time at its simulated moment, repeating
        /// until none is left.
        /// </summary>
        public void Advance(TimeSpan span)
        {
            TimeSpan end = this.Now + span;
            while (true)
            {
                while (this.work.Count > 0)
                {
                    Application.Run(this.work.Dequeue());
                }
                DispatcherTimer next = null;
                foreach (DispatcherTimer timer in this.Timers)
                {
                    if (timer.Due <= end && (next == null || timer.Due < next.Due))
                    {
                        next = timer;
                    }
                }
                if (next == null)
                {
                    break;
                }
                this.Now = next.Due;
                next.Due += next.Interval;
                Application.Run(next.RaiseTick);
            }
            this.Now = end;
        }
    }

    public class DispatcherTimer
    {
        private Dispatcher dispatcher;
        public TimeSpan Interval { get; set; }
        internal TimeSpan Due { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            this.dispatcher = Deployment.Current.Dispatcher;
            this.Due = this.dispatcher.Now + this.Interval;
            if (!this.dispatcher.Timers.Contains(this))
            {
                this.dispatcher.Timers.Add(this);
            }
        }

        public void Stop()
        {
            this.dispatcher?.Timers.Remove(this);
        }

        internal void RaiseTick()
        {
            this.Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
