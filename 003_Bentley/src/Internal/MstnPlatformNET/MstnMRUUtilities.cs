/*
 * Pairs a command number with a task id; the retriever class is empty.
 */
using System;

using Bentley.DgnPlatformNET;


namespace Bentley.Internal.MstnPlatformNET
    {
    public class CmdnumAndTaskIdModel
        {
        public UInt64 cmdNum;
        public string taskId;
        }

    public class CmdNumAndTaskIdRetriever
        {
        }
    }
