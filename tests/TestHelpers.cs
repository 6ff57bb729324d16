using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using MControls.Data;
using MPLATFORMLib;

namespace MControls.Tests
{
    internal static class TestHelpers
    {
        /// <summary>Pumps the message loop until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Pumps the message loop for the given time.</summary>
        public static void Pump(int milliseconds) => WaitFor(() => false, milliseconds);

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "mcontrols-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Preferences with a PAL picture and a capture folder of the test's own.</summary>
        public static Preferences NewPreferences()
        {
            return new Preferences { VideoFormatName = "eMVF_PAL", CaptureRootDirectory = NewFolder() };
        }

        public static MFileClass PlayingFile(string path = "clip.mp4")
        {
            var file = new MFileClass();
            file.FileNameSet(path, "");
            file.FilePlayStart();
            return file;
        }

        public static string Name(object engineObject)
        {
            ((IMObject)engineObject).ObjectNameGet(out string name);
            return name;
        }

        /// <summary>A control of a form or user control, found by its designer name.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Answers the next modal dialog, as a user would, once it is shown.</summary>
        public static void AnswerNextDialog(Action<Form> answer)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>Raises a control's event as a user's click or mouse press would.</summary>
        public static void Raise(Control control, string onMethod, EventArgs args)
        {
            typeof(Control).GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                ?.Invoke(control, new object[] { args });
        }
    }
}
