// Stand-in for the pendant's application framework: the start does the host's part for one view.
using System;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Taf.Base;

namespace DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime
{
    public static class Program
    {
        /// <summary>
        /// Opens the view of the DLL given as the argument, runs it as the window and uninstalls it.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Form view = Open(args[0]);
            if (view != null)
            {
                Application.Run(view);
                view.GetType().GetMethod("Uninstall").Invoke(view, null);
            }
        }

        /// <summary>
        /// Creates the class that the DLL's TacStartPanelInfo names and installs it; null when it
        /// declines.
        /// </summary>
        public static Form Open(string dllPath)
        {
            Assembly dll = Assembly.LoadFrom(dllPath);
            foreach (Type type in dll.GetTypes())
            {
                TacStartPanelInfoAttribute info = (TacStartPanelInfoAttribute)Attribute.GetCustomAttribute(type, typeof(TacStartPanelInfoAttribute));
                if (info != null)
                {
                    Form view = (Form)dll.CreateInstance(info.ClassName);
                    bool installed = (bool)view.GetType().GetMethod("Install").Invoke(view, new object[] { null, null });
                    return installed ? view : null;
                }
            }
            throw new ArgumentException("No TacStartPanelInfo in " + dllPath);
        }
    }
}
