/*
 * Abstract base for log objects that store rows in the Yosh database and publish them; subclasses
 * supply SaveLog and PublishLogs. It counts two initialization steps, one finished when User
 * reports initialized and one when Game does. It keeps the database, user and game in static
 * fields, and can remove and return the newest stored row of a log type.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAYosh;

namespace QUADETRA.QUADETRACockpit
{
    public abstract class LoggerObject<T> : SyncObject<T>, ILoggerObject where T : class, new()
    {
        /// <summary>
        /// Static fields of a generic class are separate for each closed type, so each
        /// LoggerObject&lt;T&gt; has its own copies; Init sets yosh, and AcquireData sets user and
        /// game.
        /// </summary>
        protected static Yosh yosh;
        protected static User user;
        protected static Game game;

        protected LoggerObject()
        {
        }

        protected override void Init()
        {
            base.Init();
            stepsToInitialize = 2;
            yosh = Yosh.Instance;
        }

        protected override void AcquireData()
        {
            SyncObject<User>.OnInitialized += UserOnInitialized;
            user = SyncObject<User>.Instance;

            SyncObject<Game>.OnInitialized += GameOnInitialized;
            game = SyncObject<Game>.Instance;
        }

        void UserOnInitialized()
        {
            SyncObject<User>.OnInitialized -= UserOnInitialized;
            StepFinished();
        }

        void GameOnInitialized()
        {
            SyncObject<Game>.OnInitialized -= GameOnInitialized;
            StepFinished();
        }

        public delegate void LastLogRetrieved<LogObject>(LogObject lastLog);

        public void PopLastLog<LogObject>(LastLogRetrieved<LogObject> callback) where LogObject : new()
        {
            // yosh is assigned in Init, so this method needs Init to have run first.
            if (callback == null) return;

            // The table name is the type's name, so LogObject must match a table that has a
            // timestamp column; the newest row comes first, and only that one is read.
            yosh.Select<LogObject>("SELECT * FROM " + typeof (LogObject).Name + " ORDER BY timestamp DESC LIMIT 1;",
                delegate(List<LogObject> rows)
                {
                    // With no rows, the callback is never called.
                    if (rows.Count > 0)
                    {
                        LogObject lastLog = rows[0];
                        // The callback runs only after the delete reports back, and it receives
                        // the row whatever count of deleted rows is reported.
                        yosh.Delete(lastLog, delegate(int numOfDeletedRows) { callback(lastLog); });
                    }
                });
        }

        protected static string GenerateMD5(string text)
        {
            var md5 = MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(text);
            byte[] hash = md5.ComputeHash(inputBytes);

            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // MD5 yields 16 bytes, and "X2" writes each byte as two uppercase hex digits (for
                // example, 10 becomes "0A"), giving a 32-character string.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public abstract void SaveLog<DBLogObject>(DBLogObject dbLogObject);
        public abstract void PublishLogs();
    }
}
