// Stand-in for the teach pendant's SDK and application framework, which can't be had here:
// only the types and members that the view calls, in the namespaces that it names.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics
{
    /// <summary>
    /// The framework's exception, wrapping another.
    /// </summary>
    public class GeneralException : Exception
    {
        public GeneralException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// Throws on, wraps or shows the errors of a view.
    /// </summary>
    public static class ExceptionHelp
    {
        public static void ReThrowException(object sender, string location, GeneralException eX)
        {
            throw eX;
        }

        public static void GenerateException(object sender, string location, Exception eX)
        {
            throw new GeneralException(location + ": " + eX.Message, eX);
        }

        public static void HandleException(object sender, string location, Exception eX)
        {
            MessageBox.Show(eX.Message, location);
        }
    }
}

namespace DRAVEVIO.Robotics.Taf.Base
{
    public enum TacStartPanelItemTag
    {
        Setup
    }

    public enum TacContainerType
    {
        Windows
    }

    public enum TacPlatformID
    {
        Handheld
    }

    /// <summary>
    /// Tells the host which class of which DLL to create for a start menu item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TacStartPanelInfoAttribute : Attribute
    {
        public TacStartPanelInfoAttribute(string textKey, string dll, string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        public string ImagePath { get; set; }

        public TacStartPanelItemTag ItemTag { get; set; }
    }

    /// <summary>
    /// Tells the host how a view is shown in the taskbar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TacAttribute : Attribute
    {
        public TacAttribute(TacContainerType containerType, string taskbarTextKey, string image)
        {
        }

        public TacPlatformID PlatformSpecific { get; set; }
    }
}

namespace DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime
{
    using DRAVEVIO.Robotics.Tps.Windows.Forms;

    public static class TafReflector
    {
        /// <summary>
        /// Closes every open form but the views and the modal form in front.
        /// </summary>
        public static void CloseAnyTafForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!(form is GTPUMasterDialog_Input1) && !form.Modal)
                {
                    form.Close();
                }
            }
        }
    }
}

namespace DRAVEVIO.Robotics.Tps.Resources
{
    /// <summary>
    /// Reads the string table and images embedded in the assembly that created it.
    /// </summary>
    public class TpsResourceManager
    {
        private readonly Assembly _assembly;

        private readonly ResourceManager _strings;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TpsResourceManager()
        {
            _assembly = Assembly.GetCallingAssembly();
            string table = Array.Find(_assembly.GetManifestResourceNames(), name => name.EndsWith(".resources"));
            _strings = new ResourceManager(table.Substring(0, table.Length - ".resources".Length), _assembly);
        }

        public string GetString(string key)
        {
            return _strings.GetString(key);
        }

        public Image GetImage(string name)
        {
            return Image.FromStream(_assembly.GetManifestResourceStream(name));
        }
    }
}

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    public static class TpsFont
    {
        public static readonly Font Font12b = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
    }

    /// <summary>
    /// A view's window: the pendant's 640x480 screen with the view's icon, four labels one under
    /// another and the MainPanel below them.
    /// </summary>
    public class GTPUMasterDialog_Input1 : Form
    {
        private readonly PictureBox _iconBox = new PictureBox();

        public GTPUMasterDialog_Input1()
        {
            ClientSize = new Size(640, 480);
            _iconBox.SetBounds(8, 8, 32, 32);
            Controls.Add(_iconBox);
            int top = 8;
            foreach (Label label in new[] { LabelDescription, LabelItem, LabelItemType, LabelAction })
            {
                label.SetBounds(48, top, 584, 32);
                Controls.Add(label);
                top += 36;
            }
            MainPanel.SetBounds(0, top, 640, 480 - top);
            Controls.Add(MainPanel);
        }

        public new Image Icon
        {
            get { return _iconBox.Image; }
            set { _iconBox.Image = value; }
        }

        public Label LabelDescription { get; } = new Label();

        public Label LabelItem { get; } = new Label();

        public Label LabelItemType { get; } = new Label();

        public Label LabelAction { get; } = new Label();

        public Panel MainPanel { get; } = new Panel();
    }
}
