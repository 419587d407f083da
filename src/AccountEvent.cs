/*
 * Holds the details of one account event (start and finish times, an event type, an error code,
 * changed and total file counts kept as strings, and a list of failed-file records) behind plain
 * get/set properties. Instance creates one shared object on first read and then reuses it. The
 * public constructor still allows separate instances that do not share state with it.
 */
using System;
using System.Collections.Generic;

namespace Velbeza.Shared
{
    public class AccountEvent
    {
        /********  SINGLETON ELEMENTS   ********/

        private static AccountEvent inst;

        private DateTime start;
        private DateTime finish;
        private String type;
        private String errCode;
        private String changedFileCount;
        private String totalFileCount;
        /// <summary>
        /// Stays null until a caller assigns a list; nothing here creates one.
        /// </summary>
        private List<FailedFileInfo> fileInfo;

        public static AccountEvent Instance
        {
            get
            {
                // Built only on the first read, so values set through Instance are seen by every
                // later reader of Instance.
                if (inst == null)
                {
                    inst = new AccountEvent();
                }
                return inst;
            }
        }
        public AccountEvent()
        {
        }
        public DateTime startTime
        {
            get { return start; }
            set { start = value; }
        }
        public DateTime finishTime
        {
            get { return finish; }
            set { finish = value; }
        }
        public String eventType
        {
            get { return type; }
            set { type = value; }
        }
        public String errorCode
        {
            get { return errCode; }
            set { errCode = value; }
        }
        public String changeCount
        {
            get { return changedFileCount; }
            set { changedFileCount = value; }
        }
        public String totalCount
        {
            get { return totalFileCount; }
            set { totalFileCount = value; }
        }
        public List<FailedFileInfo> failedFileInfo
        {
            get { return fileInfo; }
            set { fileInfo = value; }
        }
    }
}
