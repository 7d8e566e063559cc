/*
 * Forwards inventory actions to remote CMAX servers over TCP, either sending a telegram at once or
 * queueing work captured from database transaction events. OnDatabaseReset attaches the
 * singleton's handler to TRANS.OnTransUpdate, and CaptureTransaction gathers matching records into
 * a list kept in the Csla local context. A commit callback moves that list into the shared
 * TransQueue and starts a BackgroundWorker, which turns each entry into a CMAXTelegram and passes
 * it to DoCMAX. DoCMAX reuses or opens a cached socket per server and stores the telegram as a
 * CMAXREQUESTS record when it cannot be sent. _syncLock guards the shared queue, the one-entry
 * crib cache, the hold count and the reference time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Net.Sockets;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.ATR
{
    [DatabaseReset("OnDatabaseReset","")]
    public class CMaxManager 
    {        
        /// <summary>
        /// Port used when the -CMAXPORT switch is absent or has an empty argument.
        /// </summary>
        public const int DEFAULT_CMAXPORT = 733;

        /// <summary>
        /// Open connections keyed by CMAX server name, created on first use and reused by later
        /// sends to the same server.
        /// </summary>
        private Dictionary<string, Socket> _CMaxSocketTable;
        /// <summary>
        /// Committed transactions waiting to be sent by the worker; read and changed only under
        /// _syncLock.
        /// </summary>
        private List<CMAXTransaction> _transQueue;
        private System.ComponentModel.BackgroundWorker _worker;
        /// <summary>
        /// CaptureTransaction ignores records dated before this. It starts at the default DateTime,
        /// so every record passes until the first queue drain moves it.
        /// </summary>
        private DateTime m_ReferenceTime;
        private object _syncLock = new object();
        /// <summary>
        /// -1 marks the port as not yet resolved; CMAXPort fills it in once.
        /// </summary>
        private int _nPort = -1;
        /// <summary>
        /// While above zero, ProcessTransQueue leaves the queue untouched; HoldQueue and
        /// ReleaseQueue nest it like a counter.
        /// </summary>
        protected int m_nHoldQueueCount;

        /// <summary>
        /// The static field is created on first access to Global, giving one shared manager for the
        /// process.
        /// </summary>
        private sealed class SingletonCMaxManager
        {
            public static CMaxManager _singleton = new CMaxManager();            
        }
        public static CMaxManager Global { get { return SingletonCMaxManager._singleton;} }

        /// <summary>
        /// Removing the handler before adding it keeps exactly one subscription, even when a reset
        /// happens more than once.
        /// </summary>
        static public void OnDatabaseReset(string databaseKey)
        {
            TRANS.OnTransUpdate -= new TRANS.TransactionEventHandler(Global.OnTransactionEvent);
            TRANS.OnTransUpdate += new TRANS.TransactionEventHandler(Global.OnTransactionEvent);
        }

        private void OnTransactionEvent(object sender, TRANS.TransactionEventArgs args)
        {
            CaptureTransaction(args.Transaction);
        }

        #region Cmax integration support
        /// <summary>
        /// Read once and cached: the first -CMAXPORT argument is parsed into _nPort, and the
        /// default is used when the switch or its argument is missing.
        /// </summary>
        private int CMAXPort
        {
            get
            {
                // Allow the operator to change the CMAX port number via command line switch.
                if (_nPort == -1)
                {
                    if (CommandLineManager.Global.HasSwitch("-CMAXPORT"))
                    {
                        string nPort = CommandLineManager.Global.GetSafeArgument("-CMAXPORT", 0, "");
                        if (!string.IsNullOrEmpty(nPort))
                        {
                            int.TryParse(nPort, out _nPort);
                        }
                    }

                    if (_nPort == -1)
                    {
                        _nPort = CMaxManager.DEFAULT_CMAXPORT;
                    }
                }

                return _nPort;
            }
        }

        /// <summary>
        /// Built lazily; callers take lock(CMaxSocketTable) around every use.
        /// </summary>
        private Dictionary<string, Socket> CMaxSocketTable
        {
            // Note: not synchronized (threads must use lock(CMaxSocketTable) when accessing this)
            get
            {
                if (_CMaxSocketTable == null)
                {
                    _CMaxSocketTable = new Dictionary<string, Socket>();
                }
                return _CMaxSocketTable;
            }
        }

        /// <summary>
        /// Closes and forgets a server's socket so the next FetchCMAXSocket opens a fresh
        /// connection; errors from Close are ignored.
        /// </summary>
        private void RemoveOneSocket(string SomeCMAXServer)
        {
            lock (CMaxSocketTable)
            {
                Socket s;
                if (CMaxSocketTable.TryGetValue(SomeCMAXServer, out s))
                {
                    try
                    {
                        s.Close();
                    }
                    catch (Exception)
                    {
                    }
                    CMaxSocketTable.Remove(SomeCMAXServer);
                }
            }
        }

        /// <summary>
        /// Returns the cached socket, or connects and caches a new one. It returns null when
        /// connecting throws or yields null; such failures are not cached, so every later call
        /// retries the connection.
        /// </summary>
        private Socket FetchCMAXSocket(string SomeCMAXServer)
        {
            Socket client = null;

            lock (CMaxSocketTable)
            {
                if (CMaxSocketTable.TryGetValue(SomeCMAXServer, out client) == false)
                {
                    try
                    {
                        client = Network.ConnectSocket(SomeCMAXServer, CMAXPort);
                        
                        if (client != null)
                        {
                            // _syncLock is taken inside the table lock here, so any other code
                            // that needs both locks must take them in this order.
                            lock (_syncLock)
                            {
                                CMaxSocketTable.Add(SomeCMAXServer, client);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Anticipating failure.
                        // Ignore
                    }
                }
            }

            return client;
        }

        /// <summary>
        /// One-entry cache used by GetCMAXServer. LastCrib starts at 0 until the first lookup.
        /// </summary>
        public int LastCrib { get; protected set; }
        public string LastServer { get; protected set; }

        /// <summary>
        /// Sends the text as ASCII bytes, so characters outside ASCII go out as '?'. The byte count
        /// it returns is not used by DoCMAX.
        /// </summary>
        private int SocketWrite(Socket pS, string SomeText)
        {
            return pS.Send(ASCIIEncoding.ASCII.GetBytes(SomeText));
        }
        /// <summary>
        /// Returns 1 when sending is turned off or the send succeeded, 2 for a CribBin containing
        /// "-$", and 0 when the crib has no CMAX server. It returns -1 when a server exists but no
        /// socket was available or the write threw; in that case the telegram is stored as a
        /// pending request with status 1.
        /// </summary>
        public int DoCMAX(CMAXTelegram Gram)
        {
            if (!LocalSettingsCache.Get<bool>("Advanced", "DOCMAX", true))
            {
                return 1;   // Pretend that it worked
            }
            if (Gram.CribBin.Contains("-$"))
            {
                // Can't do this CMAX!
                return 2;   // Pretend this is the expected difference
            }
            int intResult = 0;

            string CMAXServer = GetCMAXServer(Gram.CribBin);

            if (string.IsNullOrEmpty(Gram.Instructions))
            {
                // This changes the caller's telegram as well as the message built below.
                Gram.Instructions = Environment.MachineName;
            }

            if (!string.IsNullOrEmpty(CMAXServer))
            {
                intResult = -1;

                // Seven tab-separated fields followed by two tabs. For example, action "issue",
                // person P1, bin 3-A1, quantity 5, bin quantity 10, empty batch and instructions
                // PC1 give "ISSUE\tP1\t3-A1\t5\t10\t\tPC1\t\t".
                string strMessage = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t\t",
                    Gram.Action.ToUpperInvariant(),
                    Gram.Person,
                    Gram.CribBin,
                    Gram.Quantity,
                    Gram.BinQuantity,
                    Gram.BatchID,
                    Gram.Instructions);

                Socket pS = (Socket)FetchCMAXSocket(CMAXServer);

                if (!(object.ReferenceEquals(pS, null)))
                {
                    try
                    {
                        SocketWrite(pS, strMessage);
                        intResult = 1;
                    }
                    catch (Exception)
                    {
                        // Dropping the socket forces a reconnect on the next call. intResult stays
                        // -1, so the telegram falls through to StoreCMAXCommand below.
                        RemoveOneSocket(CMAXServer);
                        // CMAX dropped??  
                        // Ignore
                    }
                }

                if (intResult == -1)
                {
                    StoreCMAXCommand(CMAXServer, Gram, 1);
                }
            }

            return intResult;
        }

        public string GetCMAXServer(string TheCrib)
        {
            int nCrib = STATION.CribOf(TheCrib);
            return GetCMAXServer(nCrib);
        }

        /// <summary>
        /// Consecutive lookups of the same crib return the cached server without loading the crib.
        /// Empty results are cached too, so a crib without a server keeps returning empty until a
        /// different crib is looked up.
        /// </summary>
        public string GetCMAXServer(int nCrib)
        {
            string CMaxServer = string.Empty;
            lock (_syncLock)
            {
                if (nCrib == LastCrib)
                {
                    return LastServer;
                }

                Crib CribBEO = Crib.GetCachedCrib(nCrib);
                if (CribBEO != null)
                {
                    // The server name is taken from the crib's name, not from a separate field.
                    CMaxServer = ParseCMAXServer(CribBEO.Name);
                }

                LastCrib = nCrib;
                LastServer = CMaxServer;
            }
            return CMaxServer;
        }

        public static string ParseCMAXServer(string strCribName)
        {
            string strCMAXServer = string.Empty;
            if (!string.IsNullOrEmpty(strCribName))
            {
                int nAtPos = strCribName.LastIndexOf('@');
                if (nAtPos > 0 && nAtPos < strCribName.Length - 1)
                {
                    strCMAXServer = strCribName.Substring(nAtPos + 1);
                }
            }

            return strCMAXServer;
        }

        #endregion

        /// <summary>
        /// Moving the reference time to now makes CaptureTransaction ignore any record dated
        /// earlier.
        /// </summary>
        private void ResetReferenceTime()
        {
            m_ReferenceTime = DateTimeHelper.Now;
        }

        // called when server shutting down
        private void CMAXShutDown()
        {
            // Closes every cached socket, ignoring errors, and empties the table so later sends
            // reconnect.
            if (_CMaxSocketTable != null)
            {
                foreach (Socket s in _CMaxSocketTable.Values)
                {
                    try
                    {
                        s.Close();
                    }
                    catch (Exception)
                    {
                        // Ignore since we can't do anything, anyway
                    }
                }
                _CMaxSocketTable.Clear();
            }
        }

        #region Cmax transaction queue support

        /// <summary>
        /// Persists that a CMAX command is pending for the specified server
        /// </summary>
        /// <param name="Server">The name of the CMAX server that should handle the request</param>
        /// <param name="Gram">The telegram to be sent to the CMAX server</param>
        /// <param name="nStatus">Initial status of request</param>
        /// <returns>ID of CMAXREQUEST record created to represent this request</returns>
        private static int StoreCMAXCommand(string Server, CMAXTelegram Gram, int nStatus)
        {
            // Stays 0 and nothing is stored when the bin resolves to crib 0.
            int nRequestID = 0;
            if (STATION.CribOf(Gram.CribBin) != 0)
            {
                CMAXREQUESTS Request = CMAXREQUESTS.Create();
                // The server name is stored upper-cased.
                Request.ComputerName = Server.ToUpperInvariant();
                Request.Status = nStatus;
                Request.RequestDate = DateTimeHelper.Now;
                Request.Requestor = Gram.Person;
                Request.Action = Gram.Action;
                Request.CribBin = Gram.CribBin;
                // Quantity and BinQuantity must be integer text; int.Parse throws otherwise, and
                // DoCMAX does not catch that exception.
                Request.Quantity = int.Parse(Gram.Quantity);
                Request.BinQuantity = int.Parse(Gram.BinQuantity);
                // An empty BatchID leaves the request's batch unset instead of parsing it.
                if (!string.IsNullOrEmpty(Gram.BatchID))
                {
                    Request.BatchID = int.Parse(Gram.BatchID);
                }

                Request.Instructions = Gram.Instructions;

                // Save returns the persisted object, and the new record's Id is read from that
                // object.
                Request = Request.Save();
                nRequestID = Request.Id;
            }
            return nRequestID;
        }

        #region Transaction queue
        /// <summary>
        /// Kept in the Csla local context under a fixed key, so records captured within one
        /// database transaction gather separately from the shared queue until that transaction
        /// ends.
        /// </summary>
        private List<CMAXTransaction> LocalTransQueue
        {
            get
            {
                List<CMAXTransaction> transQueue = (List<CMAXTransaction>)ApplicationContext.LocalContext["CMAXLOCALTRANQUEUE"];
                
                if (transQueue == null)
                {
                    transQueue = new List<CMAXTransaction>();
                    ApplicationContext.LocalContext["CMAXLOCALTRANQUEUE"] = transQueue;
                }
                return transQueue;
            }
        }

        private void DiscardLocalTransQueue()
        {
            ApplicationContext.LocalContext.Remove("CMAXLOCALTRANQUEUE");
        }

        /// <summary>
        /// Lazily created; the callers below wrap each access in _syncLock.
        /// </summary>
        private List<CMAXTransaction> TransQueue
        {
            get
            {
                if (_transQueue == null)
                {
                    _transQueue = new List<CMAXTransaction>();
                }
                return _transQueue;
            }
        }
       
        private int PendingTransCount
        {
            get
            {
                lock (_syncLock)
                {
                    return TransQueue.Count;
                }
            }
        }

        /// <summary>
        /// Returns the head without removing it; the item is removed only after it has been sent.
        /// </summary>
        private CMAXTransaction GetFirstPendingTransaction()
        {
            lock (_syncLock)
            {
                if (TransQueue.Count > 0)
                {
                    return TransQueue[0];
                }
                else
                {
                    return null;
                }
            }
        }

        private void RemoveTransaction(CMAXTransaction trans)
        {
            lock (_syncLock)
            {
                TransQueue.Remove(trans);
            }
        }

        /// <summary>
        /// A needed transaction has been captured
        /// </summary>
        /// <param name="r">Transaction fields, uncommitted yet</param>
        private void CaptureTransaction(Data.TRANS r)
        {
            // Records dated before the reference time are skipped entirely.
            if (r.Transdate >= m_ReferenceTime)
            {
                // Let's see if this crib is served by cmax
                if (string.IsNullOrEmpty(GetCMAXServer(r.Crib.GetValueOrDefault())))
                {
                    //Not a problem if this crib isn't handled by cmax
                    return;
                }

                List<CMAXTransaction> localQueue = LocalTransQueue;

                // Record types with no entry in g_TypeToAction (compared case-insensitively) are
                // not queued.
                CMAXTypeToAction typeInfo = CMAXTypeToAction.g_TypeToAction.FirstOrDefault(x => x.TypeDescription.Equals(r.TypeDescription, StringComparison.OrdinalIgnoreCase));

                if (typeInfo != null)
                {
                    //See if the last entry of the local queue can be replaced or consolidated
                    if (localQueue.Count > 0)
                    {
                        // Only the newest entry is checked for merging, so matching records
                        // separated by another entry stay separate.
                        CMAXTransaction prevTrans = localQueue[localQueue.Count - 1];

                        // A repeated Transnumber (of the entry or of a record consolidated into it)
                        // means the same record was raised again within the transaction, so its
                        // newer quantity replaces its share instead of producing a second command;
                        // a repeat of the entry's own record replaces its other fields as well.
                        int share;
                        if (prevTrans.m_Shares.TryGetValue(r.Transnumber, out share))
                        {
                            //Same transaction again: replace it.
                            CMAXTransaction again = prevTrans;
                            if (prevTrans.m_transnumber == r.Transnumber)
                            {
                                // The replacement is built from the new record but keeps the old
                                // shares dictionary, so records already merged in are still
                                // tracked.
                                again = new CMAXTransaction(r, typeInfo);
                                again.m_Shares = prevTrans.m_Shares;
                                localQueue[localQueue.Count - 1] = again;
                            }
                            // Worked example: an entry of 8 made of shares {101:5, 102:3} sees
                            // record 102 again with quantity 4, giving 8 - 3 + 4 = 9 and
                            // shares[102] = 4.
                            again.m_Quantity = prevTrans.m_Quantity - share + r.Quantity.GetValueOrDefault(0);
                            again.m_Shares[r.Transnumber] = r.Quantity.GetValueOrDefault(0);
                            return;
                        }
                        //Two successive matching transactions on the same batch and bin: consolidate them.
                        else if (prevTrans.m_BatchId == r.BatchId &&
                            string.IsNullOrEmpty(prevTrans.m_SerialId) && string.IsNullOrEmpty(r.SerialID) &&
                            prevTrans.m_CribBin == r.CribBin &&
                            prevTrans.m_IssuedTo == r.IssuedTo &&
                            prevTrans.m_TypeDescription == r.TypeDescription)
                        {
                            // Example: a last entry of 5 followed by a matching record of 3
                            // becomes one entry of 8 with that record's share set to 3.
                            prevTrans.m_Quantity += r.Quantity.GetValueOrDefault(0);
                            prevTrans.m_Shares[r.Transnumber] = r.Quantity.GetValueOrDefault(0);
                            return;
                        }
                    }

                    CMAXTransaction transNeeded = new CMAXTransaction(r, typeInfo);
                    localQueue.Add(transNeeded); //Add to local queue
                    //If this is the first item added to the local queue, set up a callback that will decide whether to keep this local queue or throw it away. (Rollback)
                    if (localQueue.Count == 1)
                    {
                        //Just one of these should be created
                        Csla.WORMapper.TransactionContext.GetTransactionContext(TRANS.DatabaseKey).QueueCallback(x =>
                        {
                            // Any outcome other than Commit throws the gathered records away.
                            if (x == TransactionContext.TransactionType.Commit)
                            {
                                CommitLocalTransQueue();
                            }
                            else
                            {
                                DiscardLocalTransQueue();
                            }
                            return true;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Moves the local transactions to the queue to be sent to CMAX later
        /// </summary>
        private void CommitLocalTransQueue()
        {
            // The local list is moved and removed while the lock is held, and then the worker is
            // checked.
            lock (_syncLock)
            {
                TransQueue.AddRange(LocalTransQueue);
                DiscardLocalTransQueue();
                CheckQueue();
            }
        }

        /// <summary>
        /// Creates the worker once and starts it only when it is idle. A worker that is already
        /// running picks up the new entries, because its loop re-checks the pending count.
        /// </summary>
        private void CheckQueue()
        {
            bool shouldStartWorker = false;
            lock (_syncLock)
            {
                if (TransQueue.Count > 0)
                {
                    if (_worker == null)
                    {
                        _worker = new System.ComponentModel.BackgroundWorker();
                        _worker.DoWork += new System.ComponentModel.DoWorkEventHandler(_worker_DoWork);
                    }
                    if (!_worker.IsBusy)
                    {
                        shouldStartWorker = true;
                    }
                }
            }

            if (shouldStartWorker)
            {

                // RunWorkerAsync is called outside the lock after the busy check made inside it.
                _worker.RunWorkerAsync();
            }
        }
        #endregion

        /// <summary>
        /// Waits one second before each pass so that commits arriving in that second are sent in
        /// the same sorted batch. It exits once the queue is empty and swallows exceptions so the
        /// loop keeps running; while the queue is held, it keeps sleeping as long as items remain.
        /// </summary>
        private void _worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            while (PendingTransCount > 0)
            {
                System.Threading.Thread.Sleep(1000);

                try
                {
                    ProcessTransQueue();
                }
                catch (Exception)
                {
                    // just swallow it.
                }
            }
        }

        private void ProcessTransQueue()
        {
            bool shouldProcessTransQueue = false;
            lock (_syncLock)
            {
                // Sorting happens under the lock; sending happens afterwards, one item at a time,
                // outside it.
                if (m_nHoldQueueCount == 0 && TransQueue.Count > 0)
                {

                    shouldProcessTransQueue = true;

                    if (TransQueue.Count > 1)
                    {
                        TransQueue.Sort(CMAXTransaction.SortQueue);
                    }
                }
            }

            if (shouldProcessTransQueue == true)
            {
                while (PendingTransCount > 0)
                {
                    CMAXTransaction transNeeded = GetFirstPendingTransaction();

                    CMAXTelegram gram = TransactionableObject<CMAXTelegram>.Create();
                    gram.CribBin = transNeeded.m_CribBin;
                    gram.Action = transNeeded.m_Action;

                    gram.BatchID = string.Format("{0}", transNeeded.m_BatchId);
                    // The person sent is the IssuedTo value, or the employee when IssuedTo is
                    // empty.
                    gram.Person = (string.IsNullOrEmpty(transNeeded.m_IssuedTo) ? transNeeded.m_employee : transNeeded.m_IssuedTo);
                    // The magnitude is sent, so a merged total of -6 goes out as "6".
                    gram.Quantity = string.Format("{0}", Math.Abs(transNeeded.m_Quantity));
                    gram.BinQuantity = string.Format("{0}", transNeeded.m_OriginalBinQuantity);

                    if (string.IsNullOrEmpty(transNeeded.m_SerialId))
                    {
                        // For example: "<type description> <item number> on <machine name>", with
                        // the serial id placed before "on" when there is one.
                        gram.Instructions = string.Format("{0} {1} on {2}", transNeeded.m_TypeDescription, transNeeded.m_ItemNumber, Environment.MachineName);
                    }
                    else
                    {
                        gram.Instructions = string.Format("{0} {1} {2} on {3}", transNeeded.m_TypeDescription, transNeeded.m_ItemNumber, transNeeded.m_SerialId, Environment.MachineName);
                    }

                    try
                    {
                        // The return value is ignored, because DoCMAX stores failed sends itself.
                        CMaxManager.Global.DoCMAX(gram);
                    }
                    finally
                    {
                        // Removing the item in finally keeps a telegram that throws from being
                        // retried forever at the head of the queue.
                        RemoveTransaction(transNeeded);
                    }
                }

                lock (_syncLock)
                {
                    // After a drain, records dated more than a minute before now are no longer
                    // captured.
                    m_ReferenceTime = DateTimeHelper.Now.AddMinutes(-1);
                }
            }            
        }

        /// <summary>
        /// Flushes queue of pending transactions
        /// </summary>
        private void FlushTransQueue()
        {
            lock (_syncLock)
            {
                // Drops every pending item without sending it or storing it as a request.
                TransQueue.Clear();
            }
        }

        private void HoldQueue()
        {
            lock (_syncLock)
            {
                m_nHoldQueueCount++;
            }
        }

        private void ReleaseQueue()
        {
            lock (_syncLock)
            {
                // The count never drops below zero, so extra releases have no effect.
                if (m_nHoldQueueCount > 0)
                {
                    m_nHoldQueueCount--;
                }
            }
        }
        #endregion
    }

  
}
