/*
 * Starts the Windows Forms application. It registers an assembly-resolve hook, then runs USBForm
 * with the command-line arguments if any are given, or with the parameterless constructor
 * otherwise.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace USBTest
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain aDomain = AppDomain.CurrentDomain;
            // The hook is registered before the form is created, so assemblies the form needs can
            // be loaded from the shared folder when normal probing fails.
            aDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

            try
            {
                if (args.Length > 0)
                {
                    Application.Run(new USBForm(args));
                }
                else
                {
                    Application.Run(new USBForm());
                }
            }
            catch (Exception)
            {
                // Any exception escaping the form, such as one from too few arguments, ends the
                // process with exit code 0.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 共通部品取得
        /// </summary>
        private static Assembly MyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            Assembly myAssembly = null;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName[] referencedAssemblies = executingAssembly.GetReferencedAssemblies();
            // Takes the parent of the startup folder and appends Common, so a startup path of
            // X\App gives X\Common\.
            string sCommonHead = Application.StartupPath.Substring(0, Application.StartupPath.LastIndexOf('\\')) + "\\Common\\";
            string sDllPath = "";

            foreach (AssemblyName referencedName in referencedAssemblies)
            {
                // Only the simple name before the first comma is compared, so any version of a
                // directly referenced assembly maps to Common\<name>.dll. Requests for anything
                // else return null.
                if (referencedName.FullName.Substring(0, referencedName.FullName.IndexOf(",")) == args.Name.Substring(0, args.Name.IndexOf(",")))
                {
                    sDllPath = sCommonHead + args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
                    break;
                }
            }
            if (!string.IsNullOrWhiteSpace(sDllPath))
            {
                myAssembly = Assembly.LoadFrom(sDllPath);
            }
            return myAssembly;
        }
    }
}
