using System;
using System.Drawing;
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API.Utils;

// this is a circular timer that shows the progress of the timer
// calculates time from the timer's start time and duration

/// <summary>
/// A circular timer icon that displays progress based on elapsed time vs. total duration
/// </summary>
public class CircularTimerIcon : UserControl, ITimerService
{
    #region Timer Properties
    private System.Windows.Forms.Timer _timer;
    #endregion

    #region Events
    /// <summary>
    /// Fired when the ElapsedPercentage changes
    /// </summary>
    public event EventHandler TimerChanged;
    #endregion

    #region Public Properties
    private int radius = 32;
    /// <summary>
    /// When null, _duration is 0.
    /// </summary>
    public (DateTime started, int duration)? Timer { get; set; }
    private int _duration
    {
        get
        {
            // Seconds to milliseconds, e.g. 90 becomes 90000.
            return  (Timer?.duration ?? 0) * 1000;
        }
    }
    #endregion

    #region Private Fields
    private Color _accentColor = Color.FromArgb(255, 107, 53);
    private Color _backgroundColor = Color.FromArgb(224, 224, 224);
    #endregion

    #region Constructor
    /// <summary>
    /// Initialize a new circular timer control
    /// </summary>
    /// <param name="durationSeconds">Duration in seconds</param>
    public CircularTimerIcon(int durationSeconds, int? radius = null)
    {
        this.radius = radius ?? 32;
        
        // The start time is taken here, but the tick timer is not started. GetElapsedPercentage
        // returns 0 until StartTimer or ResetTimer runs, so the ring stays empty.
        Timer = (Configuration.Now, durationSeconds);

        // Setup UserControl styles for better performance
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        // The control is radius by radius pixels. For example, 32 gives a 32x32 control and, after
        // the 3 px padding on each side, a 26 px circle.
        Size = new Size(this.radius, this.radius);

        _timer = new System.Windows.Forms.Timer();
        // The ring only redraws every 10 seconds, so it moves in steps. A 60-second timer advances
        // 60 degrees per tick.
        _timer.Interval = 10000; // Update every 10 seconds
        _timer.Tick += Timer_Tick;
    }
    #endregion

    #region Drawing Methods
    /// <summary>
    /// Draw the circular progress indicator
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        var padding = 3;
        // The 3 px inset matches the 3 px pen width, so the stroke is not clipped at the control's
        // edges.
        Rectangle bounds = new Rectangle(padding, padding, Width - (padding * 2), Height - (padding * 2));
        float elapsedPercentage = GetElapsedPercentage();
        // Example: 25 percent gives a 90 degree sweep.
        float sweepAngle = (elapsedPercentage / 100f) * 360;

        // Draw background circle
        using (Pen backgroundPen = new Pen(_backgroundColor, 3))
        {
            g.DrawEllipse(backgroundPen, bounds);
        }

        // Draw progress arc
        if (elapsedPercentage > 0)
        {
            using (Pen progressPen = new Pen(_accentColor, 3))
            {
                progressPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                progressPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                // -90 starts the arc at twelve o'clock, and a positive sweep runs clockwise.
                g.DrawArc(progressPen, bounds, -90, sweepAngle);
            }
        }

        // Center icon - stopwatch symbol
        string icon = "⏱"; // Unicode stopwatch
        using (Font font = new Font("Segoe UI Symbol", 8))
        using (Brush brush = new SolidBrush(Color.Gray))
        {
            // Measure text to center it
            var size = g.MeasureString(icon, font);
            var position = new PointF((Width - size.Width) / 2, (Height - size.Height) / 2);
            g.DrawString(icon, font, brush, position);
        }
    }
    #endregion

    #region Timer Control Methods
    /// <summary>
    /// Reset the timer with optional new start time and duration
    /// </summary>
    /// <param name="startTime">New start time (null uses the current time)</param>
    /// <param name="durationSeconds">New duration (null keeps current)</param>
    public void ResetTimer(DateTime? startTime = null, int? durationSeconds = null)
    {
        // A null duration keeps the current one, or 0 if Timer is null.
        Timer = (startTime ?? Configuration.Now, durationSeconds ?? Timer?.duration??0);
        StopTimer();
        StartTimer();
    }

    /// <summary>
    /// Start the timer updates
    /// </summary>
    public void StartTimer()
    {
        _timer.Start();
    }

    /// <summary>
    /// Stop the timer updates
    /// </summary>
    public void StopTimer()
    {
        _timer.Stop();
        Invalidate();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Timer tick event handler - update progress and redraw
    /// </summary>
    private void Timer_Tick(object sender, EventArgs e)
    {
        // Check if timer has reached 100%
        if (GetElapsedPercentage() >= 100f)
        {
            StopTimer();
        }
        Invalidate();
    }

    /// <summary>
    /// Calculate elapsed percentage based on current time vs. start time
    /// </summary>
    private float GetElapsedPercentage()
    {
                // A stopped timer always reports 0, whatever the elapsed time.
                if (!_timer.Enabled) return 0f;

        var elapsedTime = Configuration.Now - Timer.Value.started;
        // Timer must be set here, since Value is read directly. Example: 45 s into a 60 s duration
        // gives 75. Past the duration the value is capped at 100. A start time in the future gives
        // a negative value, which draws no arc.
        return Math.Min(100f, (float)(elapsedTime.TotalMilliseconds / _duration) * 100f);
    }
    #endregion
}
