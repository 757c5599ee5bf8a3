/*
 * Runs Func on a thread-pool task with the argument passed to Start, then raises ActionFinished
 * with the task's result once it completes. When ImageControl is set, Start first loads a
 * "loading" animation and hands its prepared frames to the control as HTML images before starting
 * it. Start returns at once and never waits, so callers learn of completion only through the
 * event.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System;
using System.Threading.Tasks;

namespace DaltaVio
{
    public class AsyncAction<T, K>
    {
        public event ActionFinishedHandler ActionFinished;

        public Function<T, K> Func{ get; set; }

        public object ImageControl { get; set; }

        private ImageCollection FinishImages = new ImageCollection();
        private ImageCollection WorkingImages = new ImageCollection();


        private ImageAnimator anim = null;

        public void Start(K arg)
        {
            if (Func != null)
            {
                if (ImageControl != null)
                {
                    FinishImages.AddImage(MetaData.GetStaticImage("info", "info", ImageSizeEnum.SMALL));

                    System.Drawing.Image img = MetaData.GetStaticImage("loading", "loading", ImageSizeEnum.SMALL, null, "gif");

                    anim = new ImageAnimator(img);
                    (ImageControl as TextEdit).Properties.HtmlImages = anim.PrepareImages();
                    anim.Start();
                    anim.FrameChange += new ImageAnimator.FrameChangedHandler(anim_FrameChange);
                }

                Task<T> task = Task.Run<T>(() =>
                {
                    return Func(arg);

                });

                // If Func threw, reading x.Result rethrows its exception wrapped in an
                // AggregateException inside this continuation, so ActionFinished is not raised.
                var t1 = task.ContinueWith(x => ActionFinished(this, x.Result));

                // Not awaited: ActionFinished reports the end (Task.WaitAsync is not in .NET Framework).
            }
        }

        private void anim_FrameChange(object sender, int framindex)
        {
            if (ImageControl is TextEdit)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        public delegate void ActionFinishedHandler(object sender, T Result);

    }

}
