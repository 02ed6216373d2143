using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono wants its windows made one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StkImExTool.Tests
{
    /// <summary>
    /// Reaches the window's private controls and handlers as the designer wires them.
    /// </summary>
    class Window : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly Main_Form Form = new Main_Form();

        public T Control<T>(string name)
        {
            return (T)typeof(Main_Form).GetField(name, Private).GetValue(Form);
        }

        public void Set(string name, string text)
        {
            Control<Control>(name).Text = text;
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Main_Form).GetMethod(method, Private).Invoke(Form, args);
        }

        public void Click(string handler)
        {
            Call(handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Clicks a browse button and, once its file dialog shows, types the name and presses Save.
        /// </summary>
        public void Browse(string handler, string fileName)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (dialog != Form)
                    {
                        timer.Stop();
                        Control[] controls = dialog.Controls.Cast<Control>().ToArray();
                        controls.First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = fileName;
                        ((Button)controls.First(c => c.Text == "Save")).PerformClick();
                    }
                };
                timer.Start();
                Click(handler);
            }
        }

        public string Status
        {
            get { return Control<ComboBox>("Status_comboBox").Text; }
        }

        /// <summary>
        /// Hands the window a stand-in host where Attach would put it.
        /// </summary>
        public AGI.STKObjects.AgStkObjectRoot Attach(string scenario)
        {
            string file = Path.Combine(TempDir(), "scenario.txt");
            File.WriteAllText(file, scenario);
            AGI.STKObjects.AgStkObjectRoot root = new AGI.STKObjects.AgStkObjectRoot(file);
            typeof(Main_Form).GetField("agStkObjectRoot", Private).SetValue(Form, root);
            return root;
        }

        public static string TempDir()
        {
            // No "000" in the folder: ProfileConv swaps every "000" of the path for the group number.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").Replace('0', 'g'));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
