using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IconChangeTool.Tests
{
    // Run with HOME pointed at a fresh folder: the registry and both desktops are then the tests' own.
    public class IconChangeFormTests : IDisposable
    {
        static readonly string Here = Path.GetDirectoryName(typeof(IconChangeFormTests).Assembly.Location);
        readonly string app = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App");
        readonly string userDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        readonly Timer timer = new Timer { Interval = 100 };
        Action<Form> answer;
        IconChangeForm form;

        string Target => Path.Combine(app, "App.exe");
        string ImagesUser => Path.Combine(app, "ImagesUser");
        string ImagesUserDefault => Path.Combine(app, "ImagesUserDefault");
        string Shortcut => Path.Combine(userDesktop, "App.lnk");

        public IconChangeFormTests()
        {
            foreach (string desktop in new[] { IconChangeForm.GetAllUsersDesktopFolderPath(), userDesktop })
            {
                if (Directory.Exists(desktop))
                {
                    Directory.Delete(desktop, true);
                }
                Directory.CreateDirectory(desktop);
            }
            Registry.CurrentUser.DeleteSubKeyTree(@"SoftWare\EmpXC3000S", false);
            foreach (string folder in new[] { ImagesUser, ImagesUserDefault })
            {
                Directory.CreateDirectory(folder);
                foreach (string file in Directory.GetFiles(Path.Combine(Here, "Defaults")))
                {
                    System.IO.File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
            // Ticks only inside a modal loop: a message box's or a file dialog's.
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is IconChangeForm));
                Action<Form> act = answer;
                if (dialog != null && act != null)
                {
                    answer = null;
                    act(dialog);
                }
            };
        }

        public void Dispose()
        {
            timer.Dispose();
            form?.Dispose();
        }

        void Install()
        {
            Registry.CurrentUser.CreateSubKey(@"SoftWare\EmpXC3000S").SetValue("ShortcutTargetPathAndName", Target);
            SaveShortcut(Path.Combine(IconChangeForm.GetAllUsersDesktopFolderPath(), "Other.lnk"), Path.Combine(app, "Other.exe"));
            SaveShortcut(Shortcut, Target);
        }

        static void SaveShortcut(string pathLink, string target)
        {
            var shortcut = (IWshShortcut)new WshShell().CreateShortcut(pathLink);
            shortcut.TargetPath = target;
            shortcut.IconLocation = Path.Combine(Path.GetDirectoryName(target), "ImagesUser", "MainFrom.ico");
            shortcut.Save();
        }

        void Open()
        {
            form = new IconChangeForm();
            form.Show();
        }

        void Answer(Action<Form> act)
        {
            answer = act;
            timer.Start();
        }

        Size Preview(string name)
        {
            return ((PictureBox)form.Controls[name]).Image.Size;
        }

        [Fact]
        public void StartShowsTheMatchingShortcutsPictures()
        {
            Install();
            Open();

            Assert.True(form.Enabled);
            Assert.Equal(new Size(25, 25), Preview("pictureBox_Icon"));
            Assert.Equal(new Size(500, 450), Preview("pictureBox_StartImage"));
            Assert.Equal(new Size(40, 40), Preview("pictureBox_Logo"));
        }

        [Fact]
        public void StartWithoutTheRegistryValueWarnsAndDisablesTheForm()
        {
            Answer(dialog => dialog.Close());
            Open();

            Assert.Null(answer);
            Assert.False(form.Enabled);
        }
    }
}
