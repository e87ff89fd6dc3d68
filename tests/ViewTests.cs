/*
 * Tests the touch screen cleaner view by opening it through Program.Open, as the start does, then
 * pressing its button and checking the modal lock screen that it brings up. Each test gets a fresh
 * view, shown before the test and uninstalled and closed after it. RunCleanMode carries the flow:
 * a timer started before the click fires inside the modal loop, runs the test's checks on the
 * screen and closes it, so that the click can return. Click and Raise drive buttons by their text
 * and protected Control handlers by reflection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Views.Tests
{
    /// <summary>
    /// The view's jobs, run as the start runs it. One class, so that the forms stay on one thread.
    /// </summary>
    public class ViewTests : IDisposable
    {
        /// <summary>
        /// Program.Open returns null when Install declines, and then the constructor's Show fails
        /// with a null reference.
        /// </summary>
        private readonly TpsViewTouchScreenCleaner _view = (TpsViewTouchScreenCleaner)Program.Open(typeof(TpsViewTouchScreenCleaner).Assembly.Location);

        public ViewTests()
        {
            _view.Show();
        }

        public void Dispose()
        {
            // Uninstall comes before Close, the same order Main uses once the window's run ends.
            _view.Uninstall();
            _view.Close();
        }

        [Fact]
        public void OpensWithItsTextsIconAndButton()
        {
            Assert.Equal("Touch Screen Cleaner", _view.Text);
            Assert.Equal("Locks the touch screen so that it can be wiped without pressing anything.", _view.LabelDescription.Text);
            Assert.Equal("Press Clean Screen to start cleaning.", _view.LabelAction.Text);
            Assert.Equal(new Size(32, 32), _view.Icon.Size);
            Assert.Equal("Clean Screen", StartButton().Text);
        }

        [Fact]
        public void UnlocksOnlyWithFirstThenSecondButton()
        {
            // These flags record the screen's visibility at each step, and the asserts run only
            // after the modal loop has ended.
            bool closedBySecondAlone = false, closedAfterDisarm = false, closedByCode = false;
            Form screen = RunCleanMode(form =>
            {
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(new Size(640, 480), form.ClientSize);
                Assert.Contains("locked for cleaning", form.Controls.OfType<Label>().Single().Text);
                // The second button alone must not unlock. A mouse down after the first button
                // disarms it. Only the first button followed directly by the second closes the
                // screen.
                Click(form, "Unlock 2");
                closedBySecondAlone = !form.Visible;
                Click(form, "Unlock 1");
                Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Click(form, "Unlock 2");
                closedAfterDisarm = !form.Visible;
                Click(form, "Unlock 1");
                Click(form, "Unlock 2");
                closedByCode = !form.Visible;
            });
            Assert.False(closedBySecondAlone);
            Assert.False(closedAfterDisarm);
            Assert.True(closedByCode);
            // Closing is not enough: the screen must also be disposed, and the view must be back
            // with its button enabled.
            Assert.True(screen.IsDisposed);
            Assert.True(_view.Visible);
            Assert.True(StartButton().Enabled);
        }

        [Fact]
        public void FocusOrClickOnTheScreenClosesOtherForms()
        {
            bool closedOnFocus = false, closedOnClick = false;
            RunCleanMode(form =>
            {
                Form other = new Form();
                other.Show();
                // Each raise gets a newly shown plain form, so every handler is checked separately
                // for closing forms.
                Raise(form, "OnGotFocus", EventArgs.Empty);
                closedOnFocus = other.IsDisposed;
                other = new Form();
                other.Show();
                Raise(form, "OnClick", EventArgs.Empty);
                closedOnClick = other.IsDisposed;
            });
            Assert.True(closedOnFocus);
            Assert.True(closedOnClick);
            Assert.False(_view.IsDisposed);
        }

        [Fact]
        public void ShowsAnErrorInTheButtonHandlerToTheOperator()
        {
            // Clearing the private resource manager makes the button handler fail, so the modal
            // form caught is the error box. Its caption is the location and its text is the
            // wrapped message.
            typeof(TpsViewTouchScreenCleaner).GetField("_tpsRM", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_view, null);
            string shown = null;
            RunCleanMode(form =>
            {
                // Mono's message box draws its text itself and keeps it in msgbox_text.
                shown = form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            });
            Assert.StartsWith("button1_Click: TpsScreenCleaner: ", shown);
        }

        private Button StartButton()
        {
            return _view.MainPanel.Controls.OfType<Button>().Single();
        }

        /// <summary>
        /// Presses the view's button and runs onScreen on the modal form that it brings up, closing
        /// that form if it is still open afterwards; returns that form and throws what onScreen threw.
        /// </summary>
        private Form RunCleanMode(Action<Form> onScreen)
        {
            Form screen = null;
            Exception failure = null;
            // This is a Windows Forms timer, so its tick runs on the UI thread from within the
            // modal dialog's message loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Stopping first makes the callback run once, even if onScreen pumps messages.
                timer.Stop();
                // Single throws unless exactly one modal form is open.
                screen = Application.OpenForms.Cast<Form>().Single(form => form.Modal);
                try
                {
                    onScreen(screen);
                }
                catch (Exception eX)
                {
                    // The exception is kept and rethrown after PerformClick returns, so that it
                    // reaches the test and does not escape into the modal loop.
                    failure = eX;
                }
                finally
                {
                    // The unlock sequence may already have closed the screen.
                    if (screen.Visible)
                    {
                        screen.Close();
                    }
                }
            };
            timer.Start();
            StartButton().PerformClick();
            timer.Dispose();
            if (failure != null)
            {
                throw failure;
            }
            return screen;
        }

        private static void Click(Form screen, string text)
        {
            // Single throws if no button, or more than one, has this exact text.
            screen.Controls.OfType<Button>().Single(button => button.Text == text).PerformClick();
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // These handlers are protected, so reflection calls them the way real input would, and
            // they raise the matching events.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }
    }
}
