/*
 * Runs a copy test on a set of storage targets. A source file is copied to a path on each target,
 * and each copy is read back and compared byte for byte with the source. The result is shown full
 * screen and logged, and the process exits with 1 for pass, 0 for failure or timeout, or -1 for
 * cancel. The argument-taking constructor parses the command line into the source, target names
 * and paths, log section and log file. USBForm_Load then applies color, language and timeout, and
 * calls button_Check_Click itself so the test starts without a click.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace USBTest
{
    public partial class USBForm : Form
    {
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(int hwndParent, int hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        /// <summary>
        /// These are the exit codes passed to Environment.Exit; a failed test and an exception
        /// caught in Main both give 0.
        /// </summary>
        private const int RET_PASS = 1;
        private const int RET_FAIL = 0;
        private const int RET_CANCEL = -1;

        public const int HWND_NOTOPMOST = -2;
        public const int SWP_SHOWWINDOW = 0x0040; //ウインドウを表示する


        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        private string m_sSourcePath;
        /// <summary>
        /// These are parallel arrays of 20 slots. Entry i holds the display name and the full copy
        /// destination of device i, filled only for i below m_iCount.
        /// </summary>
        private string[] m_sTargetPath;
        private string[] m_sTargetName;
        /// <summary>
        /// The device count is parsed from args[4], and it also fixes where the section and
        /// log-file arguments sit.
        /// </summary>
        private int m_iCount;
        private CLanguage lan;
        private string m_sAttrColor;
        private string m_sAttrLanguage;
        private string m_sAttrTimeout;
        private string m_sAttrSource;
        private string m_sAttrDeviceCount;
        private string m_sConfigFile;
        private string m_sSection;
        private string m_sLogFile;

        /// <summary>
        /// Used when no arguments are given. Only the log settings are set and no source is, so
        /// USBForm_Load takes its source-not-set branch and exits with RET_FAIL.
        /// </summary>
        public USBForm()
        {
            InitializeComponent();

            m_sConfigFile = Application.StartupPath + "\\config.ini";
            m_sSection = "Storage";
            m_sLogFile = Application.StartupPath + "\\log.txt";
        }

        /// <summary>
        /// 引数文字列変換処理
        /// </summary>
        /// <param name="str">引数文字列</param>
        private string ChangeArgs(string str)
        {
            // Strips every double quote and square bracket, so an argument written as "[E:]"
            // becomes E:.
            return str.Replace("\"", "").Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// Argument layout: 0 color, 1 language, 2 timeout in seconds, 3 source file, 4 device
        /// count N. Then come N name/path pairs at 5+2i and 6+2i, the log section at 5+2N and the
        /// log file at 6+2N. With N = 2, names are at 5 and 7, paths at 6 and 8, the section at 9
        /// and the log at 10. Too few arguments throw IndexOutOfRangeException out of this
        /// constructor.
        /// </summary>
        public USBForm(string[] args)
        {
            InitializeComponent();
            m_sAttrColor = ChangeArgs(args[0]);
            m_sAttrLanguage = ChangeArgs(args[1]);
            m_sAttrTimeout = ChangeArgs(args[2]);
            m_sAttrSource = ChangeArgs(args[3]);
            m_sAttrDeviceCount = ChangeArgs(args[4]);

            // A non-numeric count leaves m_iCount at 0, so the section and log file are read from
            // args[5] and args[6].
            int.TryParse(m_sAttrDeviceCount, out m_iCount);
            m_sSection = ChangeArgs(args[5 + m_iCount * 2]);
            m_sLogFile = ChangeArgs(args[6 + m_iCount * 2]);

            m_sSourcePath = m_sAttrSource;
            // An empty source is logged and ends the process with RET_FAIL before the form is
            // shown.
            if (string.IsNullOrEmpty(m_sSourcePath))
            {
                string title = "Error";
                string detailMessage = "Source file not set.";
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
                this.Update();
                timer_Timeout.Stop();
                System.Environment.Exit(RET_FAIL);
                this.Close();
            }

            // Keeps everything from the first backslash of the source path onward: D:\data\a.bin
            // gives \data\a.bin, which is then appended to each target root. A source with no
            // backslash gets one prefixed to the whole string.
            int indx = m_sSourcePath.IndexOf('\\');
            string filePath = "\\" + m_sSourcePath.Substring(indx + 1);

            m_sTargetPath = new string[20];
            m_sTargetName = new string[20];

            for (int i = 0; i < 20; i++)
            {
                m_sTargetName[0] = "";
                m_sTargetPath[0] = "";
            }

            // More than 20 devices overflow the fixed arrays and throw here.
            for (int i = 0; i < m_iCount; i++)
            {
                string path = ChangeArgs(args[6 + i * 2]);
                if (string.IsNullOrEmpty(path))
                {
                    // An empty path stops filling. Later slots stay null, and button_Check_Click
                    // skips them without counting them as failures.
                    return;
                }
                m_sTargetName[i] = ChangeArgs(args[5 + i * 2]);
                m_sTargetPath[i] = path + filePath;
            }						
        }

        /// <summary>
        /// APIが出力した情報を読み取りフォームの外見にセットする。
        /// </summary>
        private void USBForm_Load(object sender, EventArgs e)
        {
            // Finds the taskbar window by class name. The SetWindowPos call below moves it out of
            // the topmost band before this form is made TopMost.
            IntPtr hwndTaskbar = FindWindowEx(0, 0, "Shell_TrayWnd", "");
            System.Console.WriteLine(hwndTaskbar.ToString());

            this.WindowState = System.Windows.Forms.FormWindowState.Normal;

            label_CheckRes.BackColor = System.Drawing.Color.White;

            SetWindowPos(hwndTaskbar, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_SHOWWINDOW);

            // The form is made borderless and TopMost, then sized to the primary screen's full
            // bounds, which include the taskbar's area.
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.TopMost = true;
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            string sColor = m_sAttrColor;
            if (string.IsNullOrEmpty(sColor))
            {
                // This is the default color string passed to CommonAPI.Common.GetColor when the
                // arguments give none.
                sColor = "16777215";
            }
            this.BackColor = CommonAPI.Common.GetColor(sColor);

            //language
            string sLanguage = m_sAttrLanguage;
            if (string.IsNullOrEmpty(sLanguage))
            {
                sLanguage = "English";
            }
            lan = new CLanguage();
            lan.InitLanguage(Application.StartupPath + "\\Language.xml", sLanguage);

            //time out
            string sTimeout = m_sAttrTimeout;
            if (string.IsNullOrEmpty(sTimeout))
            {
                sTimeout = "60";
            }
            int iTimeout = Convert.ToInt32(sTimeout);
            // Seconds are turned into milliseconds, so the default 60 gives 60000. A value of 0 or
            // less makes the Interval setter throw, and a non-numeric one makes Convert.ToInt32
            // throw.
            timer_Timeout.Interval = iTimeout * 1000;
            timer_Timeout.Start();

            m_sSourcePath = m_sAttrSource;
            // This branch is reached with an empty source only through the parameterless
            // constructor, since the other constructor already exits in that case.
            if (string.IsNullOrEmpty(m_sSourcePath))
            {
                label_CheckRes.Text = lan.GetResultFail();
                label_CheckRes.BackColor = System.Drawing.Color.Red;
                label_ResPass.Text = "";
                label_ResFail.Text = lan.GetErrorSource();

                string title = "Error";
                string detailMessage = "Source file not set.";
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
                this.Update();
                timer_Timeout.Stop();
                System.Environment.Exit(RET_FAIL);
                this.Close();
            }

            //button
            button_Check.Text = lan.GetButtonTest();
            button_Cancel.Text = lan.GetResultCancel();
            label_ResPass.Text = "";
            label_ResFail.Text = "";

            label_Notice.Text = lan.GetLabelNotice();
            // Runs the test straight away on load, with the timeout timer already running.
            button_Check_Click(sender, e);
        }

        /// <summary>
        /// USB確認ボタン押下処理
        /// </summary>
        private void button_Check_Click(object sender, EventArgs e)
        {
            CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, "info", "Check");
            // A missing source file fails the whole run before any target is touched.
            if (!File.Exists(m_sSourcePath))
            {
                label_CheckRes.Text = lan.GetResultFail();
                label_CheckRes.BackColor = System.Drawing.Color.Red;
                label_ResPass.Text = "";
                label_ResFail.Text = lan.GetErrorSource();

                string title = "Error";
                string detailMessage = "Source file not exist.(" + m_sSourcePath + ")";
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
                this.Update();
                timer_Timeout.Stop();
                System.Environment.Exit(RET_FAIL);
                this.Close();
            }

            //バンドル状況
            bool isPass = true;
            string sConnectedDevices = "";
            string sNotConnectedDevices = "";

            for (int i = 0; i < m_iCount; i ++)
            {
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, "info", i.ToString() + " [" + m_sTargetPath[i] + "]");
                // Null or empty targets, left by the constructor's early return, are skipped and
                // do not affect isPass.
                if (!string.IsNullOrEmpty(m_sTargetPath[i]))
                {
                    try
                    {
                        //ほぞんのファイルを削除
                        if (File.Exists(m_sTargetPath[i]))
                        {
                            // An existing destination is removed first, because File.Copy without
                            // the overwrite flag throws when the destination exists.
                            File.Delete(m_sTargetPath[i]);
                        }
                        //ファイルをコピー
                        // A failed delete or copy marks this device as failed and moves on to the next one.
                        File.Copy(m_sSourcePath, m_sTargetPath[i]);
                    }
                    catch (Exception)
                    {
                        if (sNotConnectedDevices != "")
                        {
                            sNotConnectedDevices += ", ";
                        }
                        sNotConnectedDevices += m_sTargetName[i];
                        CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, "info", i.ToString() + " copy exception");
                        isPass = false;
                        continue;
                    }
                    //コピー完了してチェック
                    if (File.Exists(m_sTargetPath[i]))
                    {
                        // A copy counts as passed only if FileCompare finds it identical to the
                        // source. This call sits outside the try block, so an error opening either
                        // file propagates out of this handler.
                        if (!FileCompare(m_sSourcePath, m_sTargetPath[i]))
                        {
                            if (sNotConnectedDevices != "")
                            {
                                sNotConnectedDevices += ", ";
                            }
                            sNotConnectedDevices += m_sTargetName[i];
                            CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, "info", i.ToString() + " compare fail");
                            isPass = false;
                        }
                        else
                        {
                            if (sConnectedDevices != "")
                            {
                                sConnectedDevices += ", ";
                            }
                            sConnectedDevices += m_sTargetName[i];
                        }
                    }
                    else
                    {
                        if (sNotConnectedDevices != "")
                        {
                            sNotConnectedDevices += ", ";
                        }
                        sNotConnectedDevices += m_sTargetName[i];
                        CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, "info", i.ToString() + " copy fail");
                        isPass = false;
                    }
                }
            }

            // Each non-empty list gets a space and the localized result word. With A passing and B
            // failing, the labels read A plus the pass text and B plus the fail text.
            if (sConnectedDevices != "")
            {
                sConnectedDevices += " ";
                sConnectedDevices += lan.GetResultPass();
            }

            if (sNotConnectedDevices != "")
            {
                sNotConnectedDevices += " ";
                sNotConnectedDevices += lan.GetResultFail();
            }

            // isPass stays true when no device failed, including when m_iCount is 0, so zero
            // devices exits with RET_PASS.
            if (isPass)
            {
                label_CheckRes.Text = lan.GetResultPass();
                label_CheckRes.BackColor = System.Drawing.Color.ForestGreen;
                label_ResPass.Text = sConnectedDevices;
                label_ResFail.Text = sNotConnectedDevices;

                string title = "Result";
                string detailMessage = "Test pass.";
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
                // Update repaints the form synchronously so the result labels are drawn before
                // Environment.Exit ends the process.
                this.Update();
                timer_Timeout.Stop();
                System.Environment.Exit(RET_PASS);
                this.Close();
            }
            else
            {
                label_CheckRes.Text = lan.GetResultFail();
                label_CheckRes.BackColor = System.Drawing.Color.Red;
                label_ResPass.Text = sConnectedDevices;
                label_ResFail.Text = sNotConnectedDevices;

                string title = "Result";
                string detailMessage = "Test fail.";
                CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
                this.Update();
                timer_Timeout.Stop();
                System.Environment.Exit(RET_FAIL);
                this.Close();
            }
        }

        /// <summary>
        /// 確認キャンセルボタン押下処理
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel is logged and exits with RET_CANCEL, the only place -1 is used.
            string title = "Result";
            string detailMessage = "Test cancel.";
            CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
            timer_Timeout.Stop();
            System.Environment.Exit(RET_CANCEL);
            this.Close();
        }

        /// <summary>
        /// タイムアウト処理
        /// </summary>
        private void timer_Timeout_Tick(object sender, EventArgs e)
        {
            // Fires when the configured timeout elapses while the form is still running. It is
            // logged as a timeout and exits as a failure.
            string title = "Result";
            string detailMessage = "Test time out.";
            CommonAPI.Common.WriteLogFile(m_sLogFile, m_sSection, title, detailMessage);
            timer_Timeout.Stop();
            System.Environment.Exit(RET_FAIL);
            this.Close();
        }

        /// <summary>
        /// ファイル比較
        /// </summary>
        /// <param name="file1">コピー元</param>
        /// <param name="file2">コピー先</param>
        private bool FileCompare(string file1, string file2)
        {
            // Identical path strings count as equal without opening either file.
            if (file1 == file2)
            {
                return true;
            }

            int file1byte = 0;
            int file2byte = 0;

            // Both files are opened read-only. Differing lengths return false at once, so the byte
            // loop runs only on equal-length files.
            using (FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read))
            using (FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read))
            {
                //ファイルサイズが異なる場合
                if (fs1.Length != fs2.Length)
                {
                    fs1.Close();
                    fs2.Close();
                    return false;
                }

                // ReadByte returns -1 at end of file. Because the lengths match, both streams
                // reach -1 together and the loop ends with the files equal.
                do
                {
                    file1byte = fs1.ReadByte();
                    file2byte = fs2.ReadByte();

                    if (file1byte != file2byte)
                    {
                        fs1.Close();
                        fs2.Close();
                        return false;
                    }
                } while (file1byte != -1);

                fs1.Close();
                fs2.Close();
            }
            return true;
        }

        /// <summary>
        /// Pass ボタン押下処理
        /// </summary>
        private void button_Pass_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fail ボタン押下処理
        /// </summary>
        private void button_Fail_Click(object sender, EventArgs e)
        {

        }
    }
}
