/*
 * Tests that drive IconChangeForm against a fake installation in a random temp folder: the
 * constructor empties both desktops and the registry key, then fills ImagesUser and
 * ImagesUserDefault from the test's Defaults folder. Install then writes the registry value and
 * two shortcuts, of which only one points at the target. The form's message boxes and file dialogs
 * block in modal loops, so each test first arms a one-shot answer with Answer or Pick, and a
 * Windows Forms timer runs that answer on the open dialog. The tests then check preview image
 * sizes, the bytes copied into ImagesUser and the IconLocation in the desktop shortcut.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// A random folder for each test instance keeps ImagesUser copies apart; the constructor's
        /// CreateDirectory calls create it along with its parents.
        /// </summary>
        readonly string app = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App");
        readonly string userDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// A one-shot answer for the next dialog; a test that asserts it is null proves that a
        /// dialog appeared and was answered.
        /// </summary>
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
            // The false argument makes this a no-op when the key is missing, as it is on a fresh
            // HOME.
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
                // Relies on the dialog being an open Form; the first form that is not the
                // IconChangeForm is taken as the dialog.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is IconChangeForm));
                Action<Form> act = answer;
                if (dialog != null && act != null)
                {
                    // Cleared before it runs, because act clicks buttons that can start further
                    // loops, and a tick during them would otherwise run the same answer twice.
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
            // A second shortcut on the all-users desktop points at another program, so the form
            // has to pick the shortcut whose target matches the registry value.
            SaveShortcut(Path.Combine(IconChangeForm.GetAllUsersDesktopFolderPath(), "Other.lnk"), Path.Combine(app, "Other.exe"));
            SaveShortcut(Shortcut, Target);
        }

        static void SaveShortcut(string pathLink, string target)
        {
            var shortcut = (IWshShortcut)new WshShell().CreateShortcut(pathLink);
            shortcut.TargetPath = target;
            // For a target of app\App.exe this gives app\ImagesUser\MainFrom.ico.
            shortcut.IconLocation = Path.Combine(Path.GetDirectoryName(target), "ImagesUser", "MainFrom.ico");
            shortcut.Save();
        }

        void Open()
        {
            // Show returns to the test; a message box raised during startup runs its loop inside
            // this call, which is why tests arm Answer before Open.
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
            // Looks the control up by name among the form's direct children only.
            return ((PictureBox)form.Controls[name]).Image.Size;
        }

        IWshShortcut ReadShortcut()
        {
            return (IWshShortcut)new WshShell().CreateShortcut(Shortcut);
        }

        static IEnumerable<Control> Descendants(Control control)
        {
            // Flattens the control tree depth-first, each child followed by its own descendants.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        // Answers the file dialog that the button opens: the file's full path in its File name box, then Open.
        void Pick(string button, string file)
        {
            Answer(dialog =>
            {
                // The File name box is taken to be the first ComboBox with empty text; the
                // dialog's AcceptButton then confirms it.
                Descendants(dialog).OfType<ComboBox>().First(box => box.Text == "").Text = file;
                dialog.AcceptButton.PerformClick();
            });
            ((Button)form.Controls[button]).PerformClick();
        }

        /// <summary>
        /// Compares only these three files, byte for byte.
        /// </summary>
        static void AssertSameFiles(string expectedFolder, string actualFolder)
        {
            foreach (string name in new[] { "MainFrom.ico", "Galtero.jpg", "MainFrom.png" })
            {
                Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(expectedFolder, name)), System.IO.File.ReadAllBytes(Path.Combine(actualFolder, name)));
            }
        }

        [Fact]
        public void StartShowsTheMatchingShortcutsPictures()
        {
            Install();
            Open();

            Assert.True(form.Enabled);
            // These are the sizes of the images in the Defaults folder, as copied into ImagesUser.
            Assert.Equal(new Size(25, 25), Preview("pictureBox_Icon"));
            Assert.Equal(new Size(500, 450), Preview("pictureBox_StartImage"));
            Assert.Equal(new Size(40, 40), Preview("pictureBox_Logo"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartWithoutTheRegistryValueOrItsShortcutWarnsAndDisablesTheForm(bool registered)
        {
            // With false nothing is installed; with true the registry value exists but its
            // shortcut is gone.
            if (registered)
            {
                Install();
                System.IO.File.Delete(Shortcut);
            }
            Answer(dialog => dialog.Close());
            Open();

            Assert.Null(answer);
            Assert.False(form.Enabled);
        }

        [Theory]
        [InlineData("button_SeletIcon", "pictureBox_Icon", "Pick.ico", "MainFrom.ico")]
        [InlineData("button_SelectStartImage", "pictureBox_StartImage", "Pick.jpg", "Galtero.jpg")]
        [InlineData("button_SelectLogo", "pictureBox_Logo", "Pick.png", "MainFrom.png")]
        public void PickShowsTheFileAndCopiesItToImagesUser(string button, string pictureBox, string pick, string copy)
        {
            string file = Path.Combine(Here, "Picks", pick);
            Install();
            Open();
            // Taken before the pick so that the other two buttons can be shown to leave the
            // shortcut's icon alone.
            string iconLocation = ReadShortcut().IconLocation;

            Pick(button, file);

            // The preview has to show the picked file itself, so its size must equal that file's
            // own bitmap size.
            Assert.Equal(new Bitmap(file).Size, Preview(pictureBox));
            Assert.Equal(System.IO.File.ReadAllBytes(file), System.IO.File.ReadAllBytes(Path.Combine(ImagesUser, copy)));
            // Only the shortcut icon's pick points the shortcut at the picked file.
            Assert.Equal(pick == "Pick.ico" ? file : iconLocation, ReadShortcut().IconLocation);
        }

        [Fact]
        public void CancelInTheFileDialogChangesNothing()
        {
            Install();
            Open();
            string iconLocation = ReadShortcut().IconLocation;

            // The dialog's CancelButton is clicked, so the form sees a cancelled result.
            Answer(dialog => dialog.CancelButton.PerformClick());
            ((Button)form.Controls["button_SeletIcon"]).PerformClick();

            Assert.Null(answer);
            Assert.Equal(new Size(25, 25), Preview("pictureBox_Icon"));
            AssertSameFiles(ImagesUserDefault, ImagesUser);
            Assert.Equal(iconLocation, ReadShortcut().IconLocation);
        }

        [Fact]
        public void ResetCopiesTheDefaultsBackAndPointsTheShortcutAtImagesUser()
        {
            Install();
            Open();
            Pick("button_SeletIcon", Path.Combine(Here, "Picks", "Pick.ico"));
            Pick("button_SelectStartImage", Path.Combine(Here, "Picks", "Pick.jpg"));
            Pick("button_SelectLogo", Path.Combine(Here, "Picks", "Pick.png"));

            ((Button)form.Controls["button_Reset"]).PerformClick();

            AssertSameFiles(ImagesUserDefault, ImagesUser);
            // The expected icon path is built with a backslash, not with Path.Combine.
            Assert.Equal(ImagesUser + @"\MainFrom.ico", ReadShortcut().IconLocation);
            Assert.Equal(new Size(25, 25), Preview("pictureBox_Icon"));
            Assert.Equal(new Size(500, 450), Preview("pictureBox_StartImage"));
            Assert.Equal(new Size(40, 40), Preview("pictureBox_Logo"));
        }

        [Fact]
        public void ResetWithoutImagesUserDefaultWarnsAndChangesNothing()
        {
            Install();
            Open();
            string iconLocation = ReadShortcut().IconLocation;
            // The defaults are removed after Open, so the form started normally and only Reset
            // meets the missing folder.
            Directory.Delete(ImagesUserDefault, true);

            Answer(dialog => dialog.Close());
            ((Button)form.Controls["button_Reset"]).PerformClick();

            Assert.Null(answer);
            // With ImagesUserDefault gone, ImagesUser is checked against the original Defaults it
            // was filled from.
            AssertSameFiles(Path.Combine(Here, "Defaults"), ImagesUser);
            Assert.Equal(iconLocation, ReadShortcut().IconLocation);
        }
    }
}
