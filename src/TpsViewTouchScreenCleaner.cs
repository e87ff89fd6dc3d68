/*
 * Provides a setup view with one button that opens a borderless 640 by 480 form, so the touch
 * panel can be wiped without acting on anything beneath it. The outer view reads its captions from
 * a resource manager and builds its button. The click handler creates the inner form with that
 * same manager, shows it modally and disposes it once it closes. The inner form closes only after
 * its first and then its second button are pressed, with no press on the form surface in between.
 * Each handler routes exceptions to Dcl.ExceptionHelp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Views
{
    /// <summary>
    /// View for TouchScreenCleaner
    /// </summary>
    [DRAVEVIO.Robotics.Taf.Base.TacStartPanelInfo("VIEWTSC_TXT_TAF_ABBMENU", "TpsViewTouchScreenCleaner.dll", "DRAVEVIO.Robotics.Tps.Views.TpsViewTouchScreenCleaner", ImagePath = "tpu-touchscreenClean32.png", ItemTag = DRAVEVIO.Robotics.Taf.Base.TacStartPanelItemTag.Setup)]
    [DRAVEVIO.Robotics.Taf.Base.Tac(DRAVEVIO.Robotics.Taf.Base.TacContainerType.Windows, "VIEWTSC_TXT_TAF_TASKBAR", "tpu-touchscreenClean16.png", PlatformSpecific = DRAVEVIO.Robotics.Taf.Base.TacPlatformID.Handheld)]
    public class TpsViewTouchScreenCleaner : GTPUMasterDialog_Input1
    {
        /// <summary>
        /// The outer view reads its texts from this one manager and hands the same instance to
        /// every TpsScreenCleaner it creates.
        /// </summary>
        private TpsResourceManager _tpsRM = new TpsResourceManager();

        #region TpsViewTouchScreenCleaner() Constructor

        /// <summary>
        /// Constructor for a View object: TpsViewTouchScreenCleaner
        /// </summary>
        public TpsViewTouchScreenCleaner()
            : base()
        {
            try
            {
                Icon = _tpsRM.GetImage ("tpu-touchscreenClean32.png");
                Text = _tpsRM.GetString ("VIEWTSC_TXT_TAF_ABBMENU");

                // These labels are inherited from GTPUMasterDialog_Input1. Item and item type are
                // cleared, so only the description and action show text.
                LabelDescription.Text = _tpsRM.GetString("VIEWTSC_TXT_PAGE1_DESCR");
                LabelItem.Text = string.Empty;
                LabelItemType.Text = string.Empty;
                LabelAction.Text = _tpsRM.GetString("VIEWTSC_TXT_PAGE1_ACTION");

                // Runs after the inherited labels are set. It adds its button to the inherited
                // MainPanel, so that panel must already exist when base() returns.
                this.InitializeComponent();
            }
            catch (GeneralException eX)
            {
                // GeneralException is caught ahead of System.Exception so that it goes to
                // ReThrowException, while every other exception goes to GenerateException.
                Dcl.ExceptionHelp.ReThrowException(this, "TpsViewTouchScreenCleaner", eX);
            }
            catch (System.Exception eX)
            {
                Dcl.ExceptionHelp.GenerateException(this, "TpsViewTouchScreenCleaner", eX);
            }
        }
        #endregion

        #region Dispose (bool disposing) Method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
            }
            catch (System.Exception eX)
            {
                Dcl.ExceptionHelp.GenerateException(this, "Dispose", eX);
            }
        }
        #endregion

        #region InitializeComponent(), description, button1
        Label label1;

        Button button1;

        private void InitializeComponent()
        {
            label1 = new Label();

            //
            // Button 1
            //
            button1 = new Button();
            button1.Location = new Point(232, 80);
            button1.Size = new Size(168, 40);
            button1.Text = _tpsRM.GetString("VIEWTSC_TXT_PAGE1_BUTTON1");
            button1.Click += new EventHandler(button1_Click);
            button1.Font = TpsFont.Font12b;
            this.MainPanel.Controls.Add(button1);
        }
#endregion

        #region button1_Click() method

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The inner form reads all of its captions through the manager passed in here.
                TpsScreenCleaner scForm = new TpsScreenCleaner(_tpsRM);
                // ShowDialog blocks until the inner form closes, which the shown code does only
                // through its armed second button, so Dispose runs after cleaning mode ends.
                scForm.ShowDialog();
                scForm.Dispose();
            }
            catch (System.Exception eX)
            {
                Dcl.ExceptionHelp.HandleException(this, "button1_Click", eX);
            }
        }
        #endregion


        public void Uninstall()
        {

        }


        /// <summary>
        /// Install always returns true and Uninstall does nothing; this view keeps no state to set
        /// up or release.
        /// </summary>
        public bool Install(object tafSite, object initData)
        {
            return true;
        }


        #region TpsScreenCleaner class definition
        // Creates a "screen clean mode": a fullscreen form without titlebar that keeps other TPS forms closed
        // while the operator wipes the panel.
        //     1.  Pressing the first button arms the unlock.
        //     2.  Pressing the second button while armed closes the form.
        //     3.  A mouse down on the form itself disarms the unlock again.
        internal class TpsScreenCleaner : Form
        {
            private Label label1;

            TpsResourceManager _tpsRM = null;

            #region TpsScreenCleaner constructor
            public TpsScreenCleaner(TpsResourceManager TpsRM)
            {
                try
                {
                    // Must be assigned before InitializeComponent, because that method reads every
                    // caption through _tpsRM, which is still null until this line.
                    _tpsRM = TpsRM;
                    this.InitializeComponent();
                    // Hooking focus loss, focus gain and clicks means CloseAnyTafForms is called
                    // again each time one of these events fires on the form.
                    this.LostFocus += new EventHandler(TpsScreenCleaner_CloseOtherForms);
                    this.Click += new EventHandler(TpsScreenCleaner_CloseOtherForms);
                    this.GotFocus += new EventHandler(TpsScreenCleaner_CloseOtherForms);
                }
                catch (System.Exception eX)
                {
                    Dcl.ExceptionHelp.GenerateException(this, "TpsScreenCleaner", eX);
                }
            }

            /// <summary>
            /// Runs for focus loss, focus gain and form clicks alike.
            /// </summary>
            private void TpsScreenCleaner_CloseOtherForms(object sender, EventArgs e)
            {
                // Closes any other TPS Form to avoid bleedthrough. 
                DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime.TafReflector.CloseAnyTafForms(); 
            }
            #endregion

            #region Dispose (bool disposing) Method
            protected override void Dispose(bool disposing)
            {
                try
                {
                    base.Dispose(disposing);
                }
                catch (System.Exception eX)
                {
                    Dcl.ExceptionHelp.GenerateException(this, "Dispose", eX);
                }
            }
            #endregion

            private Button button2;
            private Button button1;

            /// Initializes the Component
            private void InitializeComponent()
            {
                this.label1 = new System.Windows.Forms.Label();
                this.button1 = new System.Windows.Forms.Button();
                this.button2 = new System.Windows.Forms.Button();
                // 
                // label1
                // 
                this.label1.Location = new System.Drawing.Point(0, 80);
                this.label1.Size = new System.Drawing.Size(640, 110);
                this.label1.Text = _tpsRM.GetString("VIEWTSC_TXT_HEADING_CLEANMODE");
                this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                this.label1.Font = TpsFont.Font12b;

                // 
                // button1
                // 
                this.button1.Location = new Point(232, 264);
                this.button1.Size = new System.Drawing.Size(200, 40);
                this.button1.Text = _tpsRM.GetString("VIEWTSC_TXT_CLEAN_BUTTON1");
                this.button1.Click += new EventHandler(this.button1_Click);
                this.button1.Font = TpsFont.Font12b;

                // 
                // button2
                // 
                this.button2.Location = new Point(232, 360);
                this.button2.Size = new System.Drawing.Size(200, 40);
                this.button2.Text = _tpsRM.GetString("VIEWTSC_TXT_CLEAN_BUTTON2");
                this.button2.Click += new EventHandler(this.button2_Click);
                this.button2.Font = TpsFont.Font12b;

                // 
                // ScreenCleaner
                // 
                this.ClientSize = new System.Drawing.Size(640, 480);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.ControlBox = false;
                this.Controls.Add(this.button2);
                this.Controls.Add(this.button1);
                this.Controls.Add(this.label1);
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.MouseDown += new MouseEventHandler(this.ScreenCleaner_MouseDown);
            }

            #region Logic

            /// <summary>
            /// This is the arm flag, and it starts false, so pressing button2 alone never closes
            /// the form. Example: button1 then button2 closes it. Button1, a tap on the background,
            /// then button2 leaves it open, because MouseDown reset the flag.
            /// </summary>
            bool _codeActive = false;

            /// <summary>
            /// A form's MouseDown fires only for presses on the form's own surface, not on its
            /// child buttons or label, so pressing the buttons does not disarm.
            /// </summary>
            private void ScreenCleaner_MouseDown(object sender, MouseEventArgs e)
            {
                try
                {
                    _codeActive = false;
                }
                catch (System.Exception eX)
                {
                    Dcl.ExceptionHelp.HandleException(this, "ScreenCleaner_MouseDown", eX);
                }
            }

            private void button1_Click(object sender, EventArgs e)
            {
                try
                {
                    _codeActive = true;
                }
                catch (System.Exception eX)
                {
                    Dcl.ExceptionHelp.HandleException(this, "button1_Click", eX);
                }
            }

            private void button2_Click(object sender, EventArgs e)
            {
                try
                {
                    // Close ends the ShowDialog call in the outer view's button1_Click, which then
                    // disposes this form.
                    if (_codeActive)
                    {
                        this.Close();
                    }
                }
                catch (System.Exception eX)
                {
                    Dcl.ExceptionHelp.HandleException(this, "button2_Click", eX);
                }
            }

            #endregion


        }
        #endregion


    }
}
