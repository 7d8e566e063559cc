/*
 * Keeps a process-wide table of license registrations keyed by an integer token built from machine
 * ID, hardware ID and application role. RegisterCommand goes through the CSLA data portal: on the
 * executing side DataPortal_Execute registers or unregisters the machine with LicenseCache. Back
 * in the caller, ExecuteRegisterCommand stores the returned token in ClientContext, or removes it.
 * LicenseCache.ValidateToken later reads that token from ClientContext and checks it against the
 * table. Every read and write of the table happens under a lock on the shared Hashtable.
 */
using System;
using System.Collections;

using Csla;

using ValviVik.CPPNativeProxy;


namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable()]
    internal sealed class RegisterCommand : CommandBase
    {
        private RegisterCommand() {}

        private string MachineID {get;set;}
        private string HardwareID {get;set;}
        private bool Register {get; set;}
        private int Token {get;set;}
        private StoneFlags Flags {get;set;}
        private bool IsRemotePortal{get;set;}
        internal static void ExecuteRegisterCommand(string machineID, string hardwareID, StoneFlags flags, bool bRegister)
        {

            // The command instance comes back from the portal as result, so the Token and
            // IsRemotePortal values set during execution can be read from it here.
            var result =  Csla.DataPortal.Execute<RegisterCommand>(new RegisterCommand()
            {
                MachineID = machineID,
                HardwareID = hardwareID,
                Flags = flags,
                Register = bRegister
            });


            if(bRegister)
            {
                Csla.ApplicationContext.ClientContext["Token"] = result.Token;
                // With a local portal, DataPortal_Execute has already set ContextHelper.Flags in
                // this process, so the returned flags are copied only when execution happened
                // remotely.
                if(result.IsRemotePortal)
                {
                    // update the client side flags
                    ContextHelper.Flags = result.Flags;
                }
            }
            else
            {
                // remove the token for unregistering
                Csla.ApplicationContext.ClientContext.Remove("Token");
            }
        }

        protected override void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e)
        {
            // Records where execution happens so the caller can read it from the returned command.
            IsRemotePortal = e.DataPortalContext.IsRemotePortal;

            base.DataPortal_OnDataPortalInvoke(e);
        }

        protected override void DataPortal_Execute()
        {
            if(Register)
            {
                // Token keys the cache entry and is handed back to the caller for storage in
                // ClientContext.
                Token = LicenseCache.Register(MachineID, HardwareID, Flags);
                ContextHelper.Flags = Flags; // so that the local context can have the correct flags
            }
            else
            {
                LicenseCache.UnRegister(MachineID, HardwareID);
            }
        }
    }

    /// <summary>
    /// An entry whose Registered is null is a placeholder made by ValidateToken for a token it did
    /// not know; Created and Accessed start out equal.
    /// </summary>
    internal class LicenseCacheEntry
    {
        public LicenseCacheEntry(string machineID, string hardwareID, StoneFlags flags)
        {
            this.MachineID = machineID;
            this.HardwareID = hardwareID;
            this.Flags = flags;
            this.Accessed = DateTime.Now;
            this.Created = this.Accessed;
        }

        public string MachineID {get;protected internal set;}
        public string HardwareID {get;protected internal set;}
        public DateTime Accessed {get;internal set;}
        public DateTime? Registered {get;internal set;}
        public DateTime Created {get;internal set;}
        public bool IsUnregistered { get { return Registered == null; } }
        public StoneFlags Flags { get; internal set; }
    }


    internal class LicenseCache
    {
        public const string TOKEN_NAME = "Token";

        /// <summary>
        /// Every lock in this class is taken on this one Hashtable instance.
        /// </summary>
        private static Hashtable LookupTable
        {
            get { return Singleton._singleton; }
        }

        /// <summary>
        /// The same machine ID, hardware ID and role always map to one token. A placeholder found
        /// under it is filled in and stamped as registered. An already registered entry keeps its
        /// data and only has its access time refreshed.
        /// </summary>
        internal static int Register(string machineID, string hardwareID, StoneFlags flags)
        {
            int token = KeyStoneHelper.GetToken(machineID, hardwareID, (int)ContextHelper.ApplicationRole);
            lock(LookupTable)
            {
                if(LookupTable.ContainsKey(token))
                {
                    var entry = (LookupTable[token] as LicenseCacheEntry);
                    if (entry.IsUnregistered)
                    {
                        entry.MachineID = machineID;
                        entry.HardwareID = hardwareID;
                        entry.Registered = DateTime.Now;
                        entry.Flags = flags;
                    }
                    // UpdateAccessTime locks the table again; this is allowed because a thread can
                    // re-enter a lock it already holds.
                    UpdateAccessTime(token);
                }
                else
                {
                    LookupTable.Add(token, new LicenseCacheEntry(machineID, hardwareID, flags) { Registered = DateTime.Now });
                }
                return token;
            }
        }

        /// <summary>
        /// Only registered entries are removed, so placeholders stay in the table. A token with no
        /// entry is ignored, because the Hashtable indexer returns null for a missing key.
        /// </summary>
        internal static void UnRegister(string machineID, string hardwareID)
        {

            int token = KeyStoneHelper.GetToken(machineID, hardwareID, (int)ContextHelper.ApplicationRole);

            lock(LookupTable)
            {
                var entry = (LookupTable[token] as LicenseCacheEntry);
                if (entry != null)
                {
                    if (entry.Registered != null)
                    {
                        LookupTable.Remove(token);
                    }
                }
            }
        }

        /// <summary>
        /// With no token in ClientContext the result is false. An unknown token gets a placeholder
        /// entry and is accepted. A known entry is accepted if it is registered, or if it was
        /// created less than 4800 seconds ago. For example, a placeholder created at 10:00 is
        /// accepted until just before 11:20.
        /// </summary>
        public static bool ValidateToken()
        {
            object tokenObj = Csla.ApplicationContext.ClientContext[TOKEN_NAME];
            bool isValid = false;
            if(tokenObj != null)
            {
                lock(LookupTable)
                {
                    // The key is the boxed value from ClientContext; Hashtable matches keys with
                    // Equals, so a boxed int finds the int key added by Register.
                    var entry = LookupTable[tokenObj] as LicenseCacheEntry;
                    if (entry == null)
                    {
                        // create an unregistered entry
                        // add unregistered entries so users that fail to register show up
                        // in the console
                        entry = new LicenseCacheEntry("<Unregistered>", // machineID
                            "<Unregistered>", // HardwareID
                            default(StoneFlags)); // Flags
                        LookupTable[tokenObj] = entry;
                        isValid = true;
                    }
                    else
                    {
                        DateTime now = DateTime.Now;
                        // 3600 is 1 hour that is the threshold for expiring the registration
                        // 3600 * 1.33333 = 4800
                        if (entry.Registered != null || entry.Created.AddSeconds(4800) > now)
                        {
                            entry.Accessed = now; // update the access time
                            isValid = true;
                        }
                    }
                }
            }

            return isValid;
        }

        private static void UpdateAccessTime(object token)
        {
            lock (LookupTable)
            {
                (LookupTable[token] as LicenseCacheEntry).Accessed = DateTime.Now;
            }
        }

        /// <summary>
        /// Holds the table in a static field, which is created once and shared by all callers of
        /// LicenseCache.
        /// </summary>
        private class Singleton
        {
            internal static Hashtable _singleton = new Hashtable();
        }
    }
}
