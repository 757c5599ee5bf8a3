/*
 * Thin progress strip docked at the top that animates while the application's output object
 * reports loading. LoadedChanged(true) starts a run, and LoadedChanged(false) schedules a stop
 * after a short delay, so back-to-back loads form one run. A fast timer moves the bar one step at
 * a time toward a target computed from elapsed time. The target follows a fixed curve that never
 * reaches 100 until the stop sets it, after which a one-shot timer hides the bar.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using tornevo.Core;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using static tornevo.Core.IOut;
using static tornevo.Core.Configuration;
using Timer = System.Windows.Forms.Timer;

namespace DaltaVio.DX.Controls
{
    [DebuggerDisplay( "{GetDebuggerDisplay(),nq}" )]
    public class ScreenWaitProgressBarControl : DevExpress.XtraEditors.ProgressBarControl
    {
        private Timer _progressTimer;
        private Timer _stopDelayTimer;
        private const int STOP_DELAY_MS = 500;
        /// <summary>
        /// Read only in the constructor, so it must be set before instances are created. Instances
        /// built while it is false never subscribe, create timers or hide themselves.
        /// </summary>
        public static bool ENABLED = false;
        private DateTime LastWaitStarted = DateTime.MinValue;
        private int _currentProgress = 0;
        private int _progressPhase = 1;
        private TimeSpan _elapsedTime = TimeSpan.Zero;
        private readonly Random _random = new Random();
        private bool _pendingStop = false;

        public ScreenWaitProgressBarControl()
        {
            if( !ENABLED ) return;
            Out.LoadedChanged += LoadedChanged;
            InitializeProgressBar();
            SetupProgressTimer();
            SetupStopDelayTimer();
        }

        private IOut Out => Configuration.Out;
        /// <summary>
        /// DateTime.MinValue in LastWaitStarted is the "not running" marker, so setting it back to
        /// MinValue is what ends a run.
        /// </summary>
        private bool IsActive => LastWaitStarted > DateTime.MinValue;
        private TimeSpan ElapsedTime => IsActive ? DateTime.Now - LastWaitStarted : TimeSpan.Zero;
        protected override void OnLoaded()
        {
            base.OnLoaded();
        }
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                _progressTimer?.Stop();
                _progressTimer?.Dispose();
                _stopDelayTimer?.Stop();
                _stopDelayTimer?.Dispose();
                if ( Out != null )
                    Out.LoadedChanged -= LoadedChanged;
            }
            base.Dispose( disposing );
        }

        private void InitializeProgressBar()
        {
            Properties.Minimum = 0;
            Properties.Maximum = 100;
            Properties.PercentView = false;
            (Properties as RepositoryItemBaseProgressBar).ShowTitle = false;
            Properties.Step = 1;
            // A 4-pixel strip that stays hidden until the first load starts.
            Height = 4;
            Dock = DockStyle.Top;
            Visible = false;
            EditValue = 0;
        }
        private void SetupProgressTimer()
        {
            _progressTimer = new Timer();
            _progressTimer.Interval = 5; 
            _progressTimer.Tick += ProgressTimer_Tick;
        }
        private void SetupStopDelayTimer()
        {
            _stopDelayTimer = new Timer();
            _stopDelayTimer.Interval = STOP_DELAY_MS;
            _stopDelayTimer.Tick += StopDelayTimer_Tick;
        }
        /// <summary>
        /// A start cancels any pending stop first, so a load beginning within 500 ms of the
        /// previous one continues the current run without resetting the bar.
        /// </summary>
        private void LoadedChanged( bool isloading )
        {
            if ( !isloading )//STOP
            {
                if ( IsActive )
                {
                    InitiateDelayedStop();
                }

            }
            else//start
            {
                CancelDelayedStop();
                if ( !IsActive )
                {
                    StartProgress();
                }
            }
        }
        private void InitiateDelayedStop()
        {
            _pendingStop = true;
            // Stopping then starting restarts the 500 ms countdown on each repeated stop request.
            _stopDelayTimer.Stop();
            _stopDelayTimer.Start();
        }

        private void CancelDelayedStop()
        {
            _pendingStop = false;
            _stopDelayTimer.Stop();
        }
        private void StopDelayTimer_Tick( object sender , EventArgs e )
        {
            _stopDelayTimer.Stop();

            // Both checks are needed: a start that arrived meanwhile clears _pendingStop and
            // blocks the stop.
            if ( _pendingStop && IsActive )
            {
                _pendingStop = false;
                StopProgress();
            }
        }
        private void StartProgress()
        {
            LastWaitStarted = DateTime.Now;
            _currentProgress = 0;
            _progressPhase = 1;
            Visible = true;
            EditValue = 0;
            _progressTimer.Start();
        }
        private void StopProgress()
        {
            _progressTimer.Stop();
            // The bar jumps to 100 and stays visible for 200 ms before hiding. The one-shot timer
            // disposes itself in its own tick.
            EditValue = 100; // complete first

            var hideTimer = new Timer();
            hideTimer.Interval = 200;
            hideTimer.Tick += ( s , e ) =>
            {
                Visible = false;
                EditValue = 0;
                hideTimer.Stop();
                hideTimer.Dispose();
            };
            hideTimer.Start();

            LastWaitStarted = DateTime.MinValue; // reset as it’s not active
        }

        private void ProgressTimer_Tick( object sender , EventArgs e )
        {
            if ( !IsActive ) return;

            _elapsedTime = ElapsedTime;
            int targetProgress = CalculateSmartProgress();

            // The bar only moves forward, by at most one step per tick, so a lower target (such as
            // negative jitter) leaves it where it is.
            if ( _currentProgress < targetProgress )
            {
                _currentProgress = Math.Min( targetProgress , _currentProgress + 1 );
                EditValue = _currentProgress;
            }
        }

        /// <summary>
        /// Piecewise curve over seconds since the start: 15 per second up to 30 at 2 s, then linear
        /// to 70 at 6 s, then to 85 at 12 s, then easing toward 95. Example: at 4 s, (4-2)/4 = 0.5
        /// gives 30+20 = 50. At 22 s, 85+10*(1-e^-1) is about 91.3, giving 91 plus jitter.
        /// </summary>
        private int CalculateSmartProgress()
        {
            double elapsed = _elapsedTime.TotalSeconds;

            if ( elapsed <= 2.0 )
            {
                return (int)( elapsed * 15.0 );
            }
            else if ( elapsed <= 6.0 )
            {
                double phaseProgress = ( elapsed - 2.0 ) / 4.0;
                return 30 + (int)( phaseProgress * 40.0 );
            }
            else if ( elapsed <= 12.0 )
            {
                double phaseProgress = ( elapsed - 6.0 ) / 6.0;
                return 70 + (int)( phaseProgress * 15.0 );
            }
            else
            {
                double exponentialDecay = 85.0 + 10.0 * ( 1.0 - Math.Exp( -( elapsed - 12.0 ) / 10.0 ) );
                // Next(-1, 2) yields -1, 0 or 1, and the result is capped at 95, so only the run's
                // completion shows 100.
                int randomVariation = _random.Next( -1 , 2 );
                return Math.Min( 95 , (int)exponentialDecay + randomVariation );
            }
        }
        private string GetDebuggerDisplay()
        {
            return $"Progress: {EditValue}%, Active: {IsActive}, " +
                   $"Elapsed: {ElapsedTime.TotalSeconds:F1}s, " +
                   $"PendingStop: {_pendingStop}";
        }
    }
}
