/*
 * Appends timestamped messages to a per-day text log under the application folder. It creates the
 * folder and the file as needed and deletes the file once it reaches about 1 MB.
 */
using System;
using System.IO;
using System.Management;

namespace qpos_KIT
{
    class Logger
    {
        private string kcvval = string.Empty;
        private string logval = string.Empty;

        /// <summary>
        /// Each call opens the file, writes one line and closes it, with FileShare.ReadWrite
        /// letting other readers keep it open; only prmMsg is written, after the timestamp and a
        /// fixed version tag.
        /// </summary>
        public void Createlogfile(string source, string prmMsg)
        {
            string logpath = null;
            string vDTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:");
            string vDate = DateTime.Now.ToString("dd-MM-yyyy");

            logpath = AppDomain.CurrentDomain.BaseDirectory + "OBDAVIOPinpad_Logs\\";

            if (!Directory.Exists(logpath))
            {
                Directory.CreateDirectory(logpath);
            }

            // The day stamp in the name gives one file per dd-MM-yyyy date, so logging moves to a
            // new file each day.
            logpath = logpath + "OBDAVIOPinpad_Logs_" + vDate + ".txt";

            if (File.Exists(logpath))
            {
                using (FileStream fs = new FileStream(logpath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sw1 = new StreamWriter(fs))
                    {
                        sw1.WriteLine(vDTime + " v1.0.0AF :" + prmMsg);
                        sw1.Close();
                        fs.Close();
                    }
                }
            }
            else
            {
                using (FileStream fs = new FileStream(logpath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sw2 = new StreamWriter(fs))
                    {
                        sw2.WriteLine(vDTime + " v1.0.0AF :" + prmMsg);
                        sw2.Close();
                        fs.Close();
                    }
                }
            }
            FileInfo logf = new FileInfo(logpath);

            // Size is checked after the write, so the line that pushes the file past 1,000,000
            // bytes is deleted with it and the next call starts an empty file.
            if (logf.Length >= 1000000) //Log file size 1MB
            {
                logf.Delete();
            }
        }
    }
}
