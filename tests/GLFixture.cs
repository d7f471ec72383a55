using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Forms;
using OpenTK;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MATests
{
    /// <summary>
    /// Owns one STA thread with a hidden form whose GLControl holds a current GL context. Every
    /// mechanism compiles display lists in its constructor, and WinForms wants one UI thread, so
    /// tests hand their work to this thread through Run.
    /// </summary>
    public class GLFixture : IDisposable
    {
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;
        private Form form;
        private GLControl glControl;

        public GLFixture()
        {
            thread = new Thread(Loop);
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Run(() =>
            {
                form = new Form();
                glControl = new GLControl();
                form.Controls.Add(glControl);
                glControl.CreateControl();
                IntPtr handle = glControl.Handle;
            });
        }

        private void Loop()
        {
            foreach (Action action in work.GetConsumingEnumerable())
            {
                action();
            }
        }

        /// <summary>
        /// Runs the action on the GL thread with the fixture's context current, and rethrows
        /// what it threw.
        /// </summary>
        public void Run(Action _action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        if (glControl != null)
                        {
                            glControl.MakeCurrent();
                        }
                        _action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public void Dispose()
        {
            Run(() => form.Dispose());
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("GL")]
    public class GLCollection : ICollectionFixture<GLFixture>
    {
    }
}
