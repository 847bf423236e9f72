/*
 * Receives a batch of files as four parallel lists (names, contents, MD5 hex, SHA-256 hex) and
 * installs them into the application's base directory. Each file must resolve inside a staging
 * folder and match both digests before it is written there. Installation happens only if every
 * file was staged. It then calls Util with the listener's ServerManager, moves current files into
 * a backup folder for the day, moves the staged files into place, and restarts the service through
 * Util. The MesServerListener in OwnObjects[0] holds the shared status, which is SyncFiles during
 * the work and Start afterwards.
 */
using System;
using System.Collections;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;
using System.IO;
using System.Security.Cryptography;
using System.ServiceProcess;

namespace Core.Mes.ServerListener
{
    public enum ServerListenerStatus
    {
        Stop,
        Start,
        SyncFiles
    }


    /// <summary>
    /// 服务监控类（必须为ServerListener类型）
    /// </summary>
    public class ServerListener : IComponent
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerListener() : base()
        {
        }

        /// <summary>
        /// 同步文件
        /// </summary>
        /// <param name="FileNames">文件名称列表</param>
        /// <param name="FileBytes">文件内容</param>
        /// <param name="FileMD5s">文件MD5码</param>
        /// <param name="FileSHA256s">文件SHA256码</param>
        /// <returns></returns>
        public ReturnObject SyncFiles(ArrayList FileNames, ArrayList FileBytes, ArrayList FileMD5s, ArrayList FileSHA256s)
        {
            // OwnObjects must hold a MesServerListener at index 0; when it is null the call
            // returns code 2 and leaves the status unchanged.
            if (OwnObjects == null)
            {
                return new ReturnObject(null, 2, "获取监控服务状态失败!");
            }
            MesServerListener ServerListener = (MesServerListener)OwnObjects[0];
            ServerListener.Status = ServerListenerStatus.SyncFiles;
            Util.AppListenerLog("开始同步主机文件...[" + (FileNames == null ? 0 : FileNames.Count) + "]");
            string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string UpdateTempPath = Path.Combine(BaseDirectory, "~update_file");
            if (!Directory.Exists(UpdateTempPath))
                Directory.CreateDirectory(UpdateTempPath);
            // Any null or empty list ends the call with nothing staged or installed, and it
            // returns default(ReturnObject) rather than a coded result.
            if (FileNames == null || FileNames.Count == 0 || FileBytes == null || FileBytes.Count == 0 || FileMD5s == null || FileMD5s.Count == 0 || FileSHA256s == null || FileSHA256s.Count == 0)
            {
                ServerListener.Status = ServerListenerStatus.Start;
                return default(ReturnObject);
            }
            // Element i of each list describes the same file, so unequal counts return code 1
            // before anything is written.
            if (FileNames.Count != FileBytes.Count || FileNames.Count != FileMD5s.Count || FileNames.Count != FileSHA256s.Count)
            {
                ServerListener.Status = ServerListenerStatus.Start;
                return new ReturnObject(null, 1, "传入参数个数不正确！");
            }
            int saveFilesCount = 0;
            // Staging writes from concurrent calls on this instance are serialized here; the
            // install phase below runs outside the lock.
            lock (this)
            {
                string CurrentFilePathName = "";
                FileStream wFs = null; // 声明一个写入的文件流
                for (int i = 0; i < FileNames.Count; i++)
                {
                    string File = FileNames[i].ToString();
                    CurrentFilePathName = "";
                    try
                    {
                        // Path.Combine returns File unchanged when it is rooted, and ".." segments
                        // survive it, so the combined path is checked against the staging folder
                        // before use.
                        CurrentFilePathName = Path.Combine(UpdateTempPath, File);
                        if (!IsInsideFolder(UpdateTempPath, CurrentFilePathName))
                        {
                            Util.AppListenerLog(string.Format("  更新文件路径无效[{0,3}/{1,-3}]:{2}", i + 1, FileNames.Count, File));
                            continue;
                        }
                        // Both digests must match; a skipped file leaves saveFilesCount short,
                        // which blocks the install phase.
                        if (!IsSameHash(MD5.Create(), (byte[])FileBytes[i], FileMD5s[i]) || !IsSameHash(SHA256.Create(), (byte[])FileBytes[i], FileSHA256s[i]))
                        {
                            Util.AppListenerLog(string.Format("  更新文件校验失败[{0,3}/{1,-3}]:{2}", i + 1, FileNames.Count, File));
                            continue;
                        }
                        // FileMode.Create overwrites any staged file of the same name left by an
                        // earlier call.
                        wFs = new FileStream(CurrentFilePathName, FileMode.Create, FileAccess.Write);
                        byte[] Bytes = (byte[])FileBytes[i];
                        wFs.Write(Bytes, 0, Bytes.GetLength(0));
                        wFs.Flush();
                        wFs.Close();
                        saveFilesCount++;
                        Util.AppListenerLog(string.Format("  接收更新文件[{0,3}/{1,-3}]:{2}", i + 1, FileNames.Count, File));
                    }
                    catch (Exception Err)
                    {
                        Util.AppListenerLog(string.Format("  接收更新文件失败[{0,3}/{1,-3}]:{2} {3}", i + 1, FileNames.Count, File, Err.Message));
                        // CurrentFilePathName is reset each iteration, so a failure inside
                        // Path.Combine leaves it empty and no delete is tried.
                        if (CurrentFilePathName != "")
                            System.IO.File.Delete(CurrentFilePathName);
                    }
                    finally
                    {
                        if (wFs != null)
                        {
                            wFs.Close();
                        }
                    }
                }
            }
            try
            {
                // All or nothing: with 5 names and one hash failure, 4 != 5, so no installed file
                // is touched and code 3 is returned.
                if (saveFilesCount == FileNames.Count)
                {
                    Util.AppListenerLog("停止MES服务, 开始备份...");
                    Util.ExistCoreMesServer(ServerListener.ServerManager, true);

                    // The subfolder is named by the current date as yyyyMMdd, so every sync on one
                    // day shares it.
                    string beforeDir = Path.Combine(Path.Combine(BaseDirectory, "更新前备份"), DateTime.Now.ToString("yyyyMMdd"));
                    if (!Directory.Exists(beforeDir))
                        Directory.CreateDirectory(beforeDir);

                    foreach (string File in FileNames)
                    {
                        string backupSourceFile = Path.Combine(BaseDirectory, File);
                        string tempSourceFile = Path.Combine(UpdateTempPath, File);
                        string backupTargetFile = Path.Combine(beforeDir, File);

                        // Only the first replacement of a file on a given day is backed up; later
                        // ones on that day delete the current file, so the backup keeps the
                        // version from before the day's first sync.
                        if (!System.IO.File.Exists(backupTargetFile) && System.IO.File.Exists(backupSourceFile))
                        {
                            System.IO.File.Move(backupSourceFile, backupTargetFile);
                        }
                        else if (System.IO.File.Exists(backupSourceFile))
                        {
                            System.IO.File.Delete(backupSourceFile);
                        }
                        // File.Move fails when the target exists, which is why the current file
                        // was moved or deleted first.
                        System.IO.File.Move(tempSourceFile, backupSourceFile);
                    }

                    Util.AppListenerLog("备份完成，开始启动MES服务...");
                    Util.StartCoreMesServer(ServerListener.ServerManager, 3);
                }
            }
            catch (Exception Err)
            {
                // Files already moved stay in place; the service is restarted and code 3 carries
                // the message.
                Util.AppListenerLog("同步失败：" + Err.Message);
                Util.StartCoreMesServer(ServerListener.ServerManager, 3);
                return new ReturnObject(null, 3, "同步失败：" + Err.Message);
            }
            finally
            {
                // Status returns to Start whether the install ran, failed or was skipped.
                ServerListener.Status = ServerListenerStatus.Start;
            }
            return saveFilesCount == FileNames.Count ? new ReturnObject(null, 0, "") : new ReturnObject(null, 3, "接收更新文件失败！");
        }

        private static bool IsSameHash(HashAlgorithm hash, byte[] bytes, object hex)
        {
            // BitConverter yields text like "0A-1B"; with the dashes removed it becomes "0A1B" and
            // is compared case-insensitively with the supplied hex. The using block disposes the
            // algorithm the caller created.
            using (hash)
                return string.Equals(BitConverter.ToString(hash.ComputeHash(bytes)).Replace("-", ""), Convert.ToString(hex), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsInsideFolder(string baseFolder, string pathName)
        {
            try
            {
                // Forcing exactly one trailing separator keeps a sibling such as "~update_file2"
                // from passing the prefix test.
                string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(pathName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Paths that GetFullPath rejects count as outside the folder.
                return false;
            }
        }
    }
}
