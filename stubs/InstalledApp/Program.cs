// Stand-in for the installed program whose look IconChangeTool changes. Run once, it does what its
// installer would: the registry value, ImagesUser from ImagesUserDefault, both desktops and the
// desktop shortcut to itself.
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.IO;

namespace InstalledApp
{
    internal static class Program
    {
        static void Main()
        {
            string target = typeof(Program).Assembly.Location;
            string folder = Path.GetDirectoryName(target);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SoftWare\EmpXC3000S"))
            {
                key.SetValue("ShortcutTargetPathAndName", target);
            }
            Console.WriteLine("ShortcutTargetPathAndName: " + target);

            string imagesUser = Path.Combine(folder, "ImagesUser");
            if (!Directory.Exists(imagesUser))
            {
                Directory.CreateDirectory(imagesUser);
                foreach (string file in Directory.GetFiles(Path.Combine(folder, "ImagesUserDefault")))
                {
                    File.Copy(file, Path.Combine(imagesUser, Path.GetFileName(file)));
                }
                Console.WriteLine("ImagesUser: " + imagesUser);
            }

            // The all-users desktop as stubs/shfolder gives it.
            string publicFolder = Environment.GetEnvironmentVariable("PUBLIC")
                ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Public");
            Directory.CreateDirectory(Path.Combine(publicFolder, "Desktop"));
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);

            var shortcut = (IWshShortcut)new WshShell().CreateShortcut(Path.Combine(desktop, "InstalledApp.lnk"));
            shortcut.TargetPath = target;
            shortcut.IconLocation = Path.Combine(imagesUser, "MainFrom.ico");
            shortcut.Save();
            Console.WriteLine("Shortcut: " + Path.Combine(desktop, "InstalledApp.lnk"));
        }
    }
}
