using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using WelsaZa;

namespace Csla.WORMapper
{
    /// <summary>
    /// The unit of work on one database (named by its database key, e.g. "Base"). A context
    /// without a transaction runs each command on its own connection (auto-commit). BeginTrans
    /// opens one connection and one transaction; from then on GetTransactionContext(key) on the
    /// same thread returns this context, so every object saved for that key joins it, and
    /// Commit or Rollback ends all of it together. Contexts for other keys that were enlisted
    /// (Enlist) commit and roll back with it. Dispose rolls back a transaction still open.
    /// </summary>
    public class TransactionContext : IDisposable
    {
        public enum TransactionType
        {
            Commit,
            Rollback
        }

        [ThreadStatic]
        private static Dictionary<string, List<TransactionContext>> _active;

        private readonly string _databaseKey;
        private NpgsqlConnection _connection;
        private NpgsqlTransaction _transaction;
        private TransactionContext _owner;
        private readonly List<TransactionContext> _enlisted = new List<TransactionContext>();
        private readonly List<Action<TransactionType>> _callbacks = new List<Action<TransactionType>>();
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public TransactionContext(string databaseKey)
        {
            _databaseKey = string.IsNullOrEmpty(databaseKey) ? Cfg.DefaultDatabaseKey : databaseKey;
        }

        private static Dictionary<string, List<TransactionContext>> Active
        {
            get
            {
                if (_active == null)
                    _active = new Dictionary<string, List<TransactionContext>>(StringComparer.OrdinalIgnoreCase);
                return _active;
            }
        }

        public string DatabaseKey
        {
            get { return _databaseKey; }
        }

        public ObjectSpace ObjectSpace
        {
            get { return Cfg.GetObjectSpace(_databaseKey); }
        }

        public bool TransactionInProgress
        {
            get { return _transaction != null; }
        }

        /// <summary>Values kept for the life of this context (by name).</summary>
        public IDictionary<string, object> Items
        {
            get { return _items; }
        }

        /// <summary>Whether the configured provider of this database is an Oracle one.</summary>
        public bool IsOracleDatabase()
        {
            return DatabaseHelper.GetProvider(_databaseKey).IsOracleProvider;
        }

        /// <summary>Whether the configured provider of this database is a SQL Server one.</summary>
        public bool IsSQLDatabase()
        {
            return DatabaseHelper.GetProvider(_databaseKey).IsSqlProvider;
        }

        /// <summary>
        /// The context for databaseKey on this thread: the innermost one with a transaction in
        /// progress, else a new context without a transaction.
        /// </summary>
        public static TransactionContext GetTransactionContext(string databaseKey)
        {
            if (string.IsNullOrEmpty(databaseKey)) databaseKey = Cfg.DefaultDatabaseKey;
            List<TransactionContext> list;
            if (Active.TryGetValue(databaseKey, out list) && list.Count > 0)
                return list[list.Count - 1];
            return new TransactionContext(databaseKey);
        }

        public static bool IsTransactionInProgress(string databaseKey)
        {
            return GetTransactionContext(databaseKey).TransactionInProgress;
        }

        /// <summary>
        /// A context for databaseKey that takes part in context's transaction: if context is for
        /// the same key it is returned; otherwise a transaction is begun on databaseKey (unless
        /// one is already in progress there) and it commits or rolls back when context does.
        /// Without a transaction in context, the plain context for databaseKey is returned.
        /// </summary>
        public static TransactionContext Enlist(string databaseKey, TransactionContext context)
        {
            if (context == null || !context.TransactionInProgress)
                return GetTransactionContext(databaseKey);
            if (string.Equals(context.DatabaseKey, databaseKey, StringComparison.OrdinalIgnoreCase))
                return context;
            TransactionContext current = GetTransactionContext(databaseKey);
            if (current.TransactionInProgress)
                return current;
            TransactionContext root = context;
            while (root._owner != null) root = root._owner;
            foreach (TransactionContext e in root._enlisted)
                if (string.Equals(e.DatabaseKey, databaseKey, StringComparison.OrdinalIgnoreCase) && e.TransactionInProgress)
                    return e;
            TransactionContext enlisted = new TransactionContext(databaseKey);
            enlisted.BeginTrans();
            enlisted._owner = root;
            root._enlisted.Add(enlisted);
            return enlisted;
        }

        /// <summary>
        /// Runs action in the transaction already in progress for databaseKey, or in a new one
        /// that commits when action returns and rolls back when it throws.
        /// </summary>
        public static void ExecuteInTransaction(string databaseKey, Action<TransactionContext> action)
        {
            TransactionContext current = GetTransactionContext(databaseKey);
            if (current.TransactionInProgress)
            {
                action(current);
                return;
            }
            using (TransactionContext tc = new TransactionContext(databaseKey))
            {
                tc.BeginTrans();
                try
                {
                    action(tc);
                    tc.Commit();
                }
                catch (Exception e)
                {
                    tc.Rollback(e);
                    throw;
                }
            }
        }

        public void BeginTrans()
        {
            if (_transaction != null)
                throw new InvalidOperationException("A transaction is already in progress in this context.");
            _connection = ObjectSpace.OpenConnection();
            _transaction = _connection.BeginTransaction();
            List<TransactionContext> list;
            if (!Active.TryGetValue(_databaseKey, out list))
            {
                list = new List<TransactionContext>();
                Active[_databaseKey] = list;
            }
            list.Add(this);
        }

        /// <summary>Called with Commit or Rollback when the transaction ends.</summary>
        public void QueueCallback(Action<TransactionType> callback)
        {
            if (callback == null) return;
            if (!TransactionInProgress)
            {
                callback(TransactionType.Commit);
                return;
            }
            _callbacks.Add(callback);
        }

        /// <summary>As QueueCallback, for a callback that returns a result (ignored).</summary>
        public void QueueCallback(Func<TransactionType, bool> callback)
        {
            if (callback == null) return;
            QueueCallback(new Action<TransactionType>(t => callback(t)));
        }

        public void Commit()
        {
            if (_transaction == null)
                throw new InvalidOperationException("No transaction is in progress in this context.");
            if (_owner != null)
                return; // an enlisted context commits with its owner
            _transaction.Commit();
            foreach (TransactionContext e in _enlisted.ToArray())
                e.EndEnlisted(true);
            _enlisted.Clear();
            End(TransactionType.Commit);
        }

        public void Rollback()
        {
            Rollback(null);
        }

        public void Rollback(Exception e)
        {
            if (_transaction == null) return;
            if (_owner != null)
            {
                // Rolling back an enlisted context rolls back the whole unit.
                _owner.Rollback(e);
                return;
            }
            try { _transaction.Rollback(); }
            catch (Exception) { }
            foreach (TransactionContext x in _enlisted.ToArray())
                x.EndEnlisted(false);
            _enlisted.Clear();
            End(TransactionType.Rollback);
        }

        private void EndEnlisted(bool commit)
        {
            if (_transaction == null) return;
            if (commit) _transaction.Commit();
            else
            {
                try { _transaction.Rollback(); }
                catch (Exception) { }
            }
            _owner = null;
            End(commit ? TransactionType.Commit : TransactionType.Rollback);
        }

        private void End(TransactionType how)
        {
            if (_transaction != null) _transaction.Dispose();
            _transaction = null;
            if (_connection != null) _connection.Dispose();
            _connection = null;
            List<TransactionContext> list;
            if (Active.TryGetValue(_databaseKey, out list))
            {
                list.Remove(this);
                if (list.Count == 0) Active.Remove(_databaseKey);
            }
            Action<TransactionType>[] callbacks = _callbacks.ToArray();
            _callbacks.Clear();
            foreach (Action<TransactionType> cb in callbacks)
                cb(how);
        }

        public void Dispose()
        {
            if (_transaction != null && _owner == null)
                Rollback();
        }

        #region Running SQL

        /// <summary>
        /// Runs work on this context's connection and transaction, or on a connection of its own
        /// when no transaction is in progress.
        /// </summary>
        public TResult Run<TResult>(Func<NpgsqlConnection, NpgsqlTransaction, TResult> work)
        {
            if (_transaction != null)
                return work(_connection, _transaction);
            using (NpgsqlConnection c = ObjectSpace.OpenConnection())
                return work(c, null);
        }

        /// <summary>Runs a statement with {n} placeholders bound to args; returns rows affected.</summary>
        public int ExecuteCommand(string sql, params object[] args)
        {
            return Run((c, t) =>
            {
                using (NpgsqlCommand cmd = ObjectSpace.CreateCommand(c, t, sql, args))
                    return cmd.ExecuteNonQuery();
            });
        }

        /// <summary>As ExecuteCommand, on the database of T's mapping.</summary>
        public int ExecuteCommand<T>(string sql, params object[] args)
        {
            return Enlist(Cfg.GetDatabaseKey(typeof(T)), this).ExecuteCommand(sql, args);
        }

        /// <summary>First column of the first row, or null.</summary>
        public object ExecuteScalar(string sql, params object[] args)
        {
            return Run((c, t) =>
            {
                using (NpgsqlCommand cmd = ObjectSpace.CreateCommand(c, t, sql, args))
                {
                    object o = cmd.ExecuteScalar();
                    return o == DBNull.Value ? null : o;
                }
            });
        }

        public T GetScalar<T>(string sql, params object[] args)
        {
            object o = ExecuteScalar(sql, args);
            if (o == null) return default(T);
            return (T)ObjectSpace.ConvertValue(o, typeof(T));
        }

        /// <summary>Rows of a query with {n} placeholders bound to args.</summary>
        public DataTable ExecuteDataTable(string sql, params object[] args)
        {
            return Run((c, t) =>
            {
                using (NpgsqlCommand cmd = ObjectSpace.CreateCommand(c, t, sql, args))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    DataTable dt = new DataTable();
                    dt.Load(r);
                    return dt;
                }
            });
        }

        /// <summary>
        /// Calls a stored procedure. Its input parameters are passed by position; the output
        /// parameters take the columns of the first row the call returns, in order.
        /// </summary>
        public void ExecuteProcedure(SelectProcedure procedure)
        {
            procedure.Execute(this);
        }

        /// <summary>The object of type T with the given key, read in this context (null if none).</summary>
        public T GetObject<T>(object key) where T : WORMapperBusinessBase<T>
        {
            return WORMapperBusinessBase<T>.Get(this, key);
        }

        #endregion
    }
}
