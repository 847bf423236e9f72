/*
 * Starts the server manager window and writes any failure that escapes it to timestamped text
 * files. Main first makes the log folders, then hooks two unhandled-exception handlers, with the
 * thread handler set up before any form is built. It then runs the FrmSeverMain form with the
 * command-line args and a message filter bound to that form. Every failure path, whether the catch
 * in Main or either handler, formats the exception through GetException and writes it under
 * log/Main.
 */
using Core.Mes.ServerFrameWork;
using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace Core.Mes.ServerManager
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                CreateLogDirectory();

                // This must run before the form at the next steps is created. With CatchException,
                // UI-thread exceptions go to Application_ThreadException instead of ending the
                // process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FrmSeverMain frmSV = new FrmSeverMain(args);
                ExitMessageFilter exitFilter = new ExitMessageFilter(frmSV); // 메시지 필터 클래스 생성

                Application.AddMessageFilter(exitFilter); // 메시지 필터 등록
                // 메시지 큐에 처리되지 않은 메시지가 있으면 메시지 필터에서 처리.

                 Application.Run(frmSV);//폼 실행
            }
            catch(Exception ex)
            {
                // The name carries the time to the second, so a second failure in the same second
                // replaces this file.
                string fileName = string.Format("{0}/log/Main/Main_{1}.txt", Application.StartupPath, DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss"));

                StringBuilder sbtxt = new StringBuilder();
                GetException(ex, sbtxt);

                File.WriteAllText(fileName, sbtxt.ToString(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// CreateDirectory also makes the shared log parent, so the Main folder exists before any
        /// handler writes into it.
        /// </summary>
        private static void CreateLogDirectory()
        {
            string strDir = string.Format("{0}/log/Main/", Application.StartupPath);
            bool isExists = Directory.Exists(strDir);

            if (!isExists)
            {
                Directory.CreateDirectory(strDir);
            }

            strDir = string.Format("{0}/log/Application/", Application.StartupPath);
            isExists = Directory.Exists(strDir);

            if (!isExists)
            {
                Directory.CreateDirectory(strDir);
            }

            strDir = string.Format("{0}/log/Method/", Application.StartupPath);
            isExists = Directory.Exists(strDir);

            if (!isExists)
            {
                Directory.CreateDirectory(strDir);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;

            string fileName = string.Format("{0}/log/Main/Main_{1}.txt", Application.StartupPath, DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss"));

            StringBuilder sbtxt = new StringBuilder();
            GetException(ex, sbtxt);

            File.WriteAllText(fileName, sbtxt.ToString(), Encoding.UTF8);
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string fileName = string.Format("{0}/log/Main/ThreadException_{1}.txt", Application.StartupPath, DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss"));

            StringBuilder sbtxt = new StringBuilder();
            GetException(e.Exception, sbtxt);

            // Appends, so several thread exceptions within one second collect in one file.
            File.AppendAllText(fileName, sbtxt.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Recurses down InnerException and writes only the innermost exception's message and stack
        /// trace, framed by separator lines. A wrapper around an I/O error logs just the I/O error.
        /// </summary>
        public static void GetException(Exception ex, StringBuilder sbtxt)
        {
            if (ex.InnerException != null)
            {
                GetException(ex.InnerException, sbtxt);
            }
            else
            {
                sbtxt.AppendLine("==============================================");
                sbtxt.AppendLine(ex.Message);
                sbtxt.AppendLine("==============================================");
                sbtxt.AppendLine(ex.StackTrace);
                sbtxt.AppendLine("==============================================");
            }
        }
    }
}
