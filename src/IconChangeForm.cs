/*
 * Lets the user swap three images of an installed application: its shortcut icon, its start image
 * and its in-app logo. The constructor reads the application's target path from a current-user
 * registry value, then scans the .lnk files on the all-users and current-user desktops for a
 * shortcut whose target matches it. The folder of that target gives the ImagesUser and
 * ImagesUserDefault folders, which the handlers then use. Each pick button previews the chosen
 * file and copies it into ImagesUser under a fixed name, and the icon pick also repoints the
 * shortcut. Reset copies the defaults folder over ImagesUser and reloads the previews.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace IconChangeTool
{
    public partial class IconChangeForm : Form
    {
        /// <summary>
        /// The matching shortcut, or null if none was found, in which case the form is disabled so
        /// the handlers that use it cannot be clicked.
        /// </summary>
        IWshShortcut AppShortcut;
        /// <summary>
        /// Folder beside the target executable holding the current images, e.g. target
        /// C:\App\Main.exe gives C:\App\ImagesUser.
        /// </summary>
        string ImagePath;
        /// <summary>
        /// Sibling folder ImagesUserDefault whose files are copied over ImagePath on reset.
        /// </summary>
        string ImagePathDefault;
        string IconPath;
        string StartImagePath;
        string LogoPath;


        const int MAX_PATH = 260;
        const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x19;
        /// <summary>
        /// Fills a buffer of MAX_PATH characters with the all-users desktop folder; the int result
        /// is not checked.
        /// </summary>
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)] static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

        public IconChangeForm()
        {
            // Must run first, because the lookup may set Enabled and InitImage assigns images to
            // the picture boxes it creates.
            InitializeComponent();
            GetImagePathFromLnk();
            // If the lookup failed, ImagePath stays null and every preview check in InitImage is
            // skipped.
            InitImage();
        }

        private void GetImagePathFromLnk()
        {
            var path = GetAllUsersDesktopFolderPath();
            var userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // The all-users desktop comes first, so if both desktops hold a matching shortcut, the
            // current user's shortcut is the last match and wins.
            var Files = Directory.GetFiles(path, "*.lnk").ToList();
            Files.AddRange(Directory.GetFiles(userPath, "*.lnk"));

            string setPath = ReadRegistSoftWarePath();
            if (string.IsNullOrEmpty(setPath))
            {
                MessageBox.Show("未找到软件安装路径");
                this.Enabled = false;
                return;
            }

            foreach (string fileName in Files)
            {
                var shell = new WshShell();
                // CreateShortcut on an existing .lnk loads its properties, and nothing is written
                // until Save is called.
                var shortCut = (IWshShortcut)shell.CreateShortcut(fileName);
                string TargetDirPath = Path.GetDirectoryName(shortCut.TargetPath);
                // An exact, case-sensitive string comparison, so a target that differs only in
                // letter case does not match.
                if (shortCut.TargetPath==setPath)
                {
                    AppShortcut = shortCut;

                    ImagePath = System.IO.Path.Combine(TargetDirPath, "ImagesUser");
                    ImagePathDefault = System.IO.Path.Combine(TargetDirPath, "ImagesUserDefault");
                }
            }
            if (AppShortcut == null)
            {
                MessageBox.Show("未找到软件安装路径");
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Returns an empty string on any exception, including a missing key (rk2 is null) or a
        /// missing value. The key is opened with write access, so a denied write permission also
        /// ends here.
        /// </summary>
        private string ReadRegistSoftWarePath()
        {
            try
            {
                RegistryKey retkey = Registry.CurrentUser;

                using (RegistryKey rk2 = retkey.OpenSubKey(@"SoftWare\EmpXC3000S", true))
                {
                    return rk2.GetValue("ShortcutTargetPathAndName").ToString();
                }

            }
            catch { }
            return "";
        }

        private void InitImage()
        {
            try
            {
                // The fixed names MainFrom.ico, Galtero.jpg and MainFrom.png are shared by the
                // pick, reset and preview code. Each file has its own try so one unreadable image
                // does not blank the others.
                if (!string.IsNullOrEmpty(ImagePath)&&System.IO.File.Exists(ImagePath + @"\MainFrom.ico"))
                {
                    pictureBox_Icon.Image = GetImageFromFile(ImagePath + @"\MainFrom.ico");
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (!string.IsNullOrEmpty(ImagePath) && System.IO.File.Exists(ImagePath + @"\Galtero.jpg"))
                {
                    pictureBox_StartImage.Image = GetImageFromFile(ImagePath + @"\Galtero.jpg");
                }
            }
            catch { }
            try
            {
                if (!string.IsNullOrEmpty(ImagePath) && System.IO.File.Exists(ImagePath + @"\MainFrom.png"))
                {
                    pictureBox_Logo.Image = GetImageFromFile(ImagePath + @"\MainFrom.png");
                }
            }
            catch { }

        }

        private void button_SeletIcon_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Title = "选择快捷方式图标";
                fileDialog.Filter = "ico(*.ico)|*.ico";
                fileDialog.Multiselect = false;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    IconPath = fileDialog.FileName;
                    // The preview uses an in-memory copy, so the chosen file stays unlocked for
                    // the File.Copy below.
                    pictureBox_Icon.Image = GetImageFromFile(IconPath);

                    // The shortcut points at the chosen original file, not the copy made below.
                    AppShortcut.IconLocation = IconPath;
                    AppShortcut.Save();

                    // ImagesUser may not exist before the first pick, so it is created here.
                    if (!Directory.Exists(ImagePath))
                    {
                        Directory.CreateDirectory(ImagePath);
                    }

                    File.Copy(IconPath, ImagePath + @"\MainFrom.ico", true);

                }
            }
            catch { }
        }

        private void button_SelectStartImage_Click(object sender, EventArgs e)
        {

            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Title = "选择启动图片";
                fileDialog.Filter = "jpg(*.jpg)|*.jpg";
                fileDialog.Multiselect = false;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    StartImagePath = fileDialog.FileName;
                    pictureBox_StartImage.Image = GetImageFromFile(StartImagePath);

                    if (!Directory.Exists(ImagePath))
                    {
                        Directory.CreateDirectory(ImagePath);
                    }
                    File.Copy(StartImagePath, ImagePath + @"\Galtero.jpg", true);
                }
            }
            catch { }
        }


        private void button_SelectLogo_Click(object sender, EventArgs e)
        {

            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Title = "选择内部显示图标";
                fileDialog.Filter = "png(*.png)|*.png";
                fileDialog.Multiselect = false;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    LogoPath = fileDialog.FileName;
                    pictureBox_Logo.Image = GetImageFromFile(LogoPath);

                    if (!Directory.Exists(ImagePath))
                    {
                        Directory.CreateDirectory(ImagePath);
                    }
                    File.Copy(LogoPath, ImagePath + @"\MainFrom.png", true);
                }
            }
            catch { }
        }

        private void button_Reset_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.Directory.Exists(ImagePathDefault))
                {
                    // Each default file overwrites the file of the same name in ImagePath, and
                    // files with no default counterpart are left in place.
                    string[] fileAry = System.IO.Directory.GetFiles(ImagePathDefault);
                    foreach (var item in fileAry)
                    {
                        string fileName = System.IO.Path.GetFileName(item);
                        System.IO.File.Copy(item, ImagePath + @"\" + fileName, true);
                    }

                    // After a reset, the shortcut icon points at the restored copy inside
                    // ImagesUser.
                    AppShortcut.IconLocation = ImagePath + @"\MainFrom.ico";
                    AppShortcut.Save();
                }
                else { MessageBox.Show("恢复出厂设置失败！"); }
            }
            catch { }

            // Runs even when the reset failed, so the previews show whatever files ImagesUser now
            // holds.
            InitImage();
        }

        //获取图片
        private Image GetImageFromFile(string FilePath)
        {
            // Image.FromStream needs its stream open for the image's lifetime, so the pixels are
            // copied into a new Bitmap and both the stream and the image are disposed.
            using (FileStream fs = new FileStream(FilePath,FileMode.Open, FileAccess.Read))
            using (Image image = Image.FromStream(fs))
            {
                return new Bitmap(image);
            }
        }

        public static string GetAllUsersDesktopFolderPath()
        {
            StringBuilder szPath = new StringBuilder(MAX_PATH);
            SHGetFolderPath(IntPtr.Zero,
                            CSIDL_COMMON_DESKTOPDIRECTORY,
                            IntPtr.Zero,
                            0,
                            szPath);

            return szPath.ToString();
        }

    }
}
