// Stand-in for CSLA .NET 3.x: Csla.Security.AuthorizationRules and IAuthorizeReadWrite
// (per-property role checks against ApplicationContext.User), written from the calls this
// project makes.
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Csla.Core;

namespace Csla.Security
{
    /// <summary>Answers whether the current user may read, write or execute a member.</summary>
    public interface IAuthorizeReadWrite
    {
        bool CanReadProperty(string propertyName);
        bool CanWriteProperty(string propertyName);
        bool CanExecuteMethod(string methodName);
    }

    /// <summary>The roles allowed or denied per member, shared by a type and extended per instance.</summary>
    internal class RolesForMembers
    {
        private readonly Dictionary<string, List<string>> _roles = new Dictionary<string, List<string>>();

        public void Add(string kind, string member, string[] roles)
        {
            string key = kind + ":" + member;
            List<string> list;
            if (!_roles.TryGetValue(key, out list))
            {
                list = new List<string>();
                _roles.Add(key, list);
            }
            list.AddRange(roles);
        }

        public List<string> Get(string kind, string member)
        {
            List<string> list;
            _roles.TryGetValue(kind + ":" + member, out list);
            return list;
        }
    }

    /// <summary>
    /// Role-based rules per property or method. With no rule for a member everything is allowed;
    /// an allow list admits only users in one of its roles; a deny list refuses users in one of
    /// its roles. Rules added while the type's AddAuthorizationRules runs are shared by the type.
    /// </summary>
    [Serializable]
    public class AuthorizationRules
    {
        private static readonly Dictionary<Type, RolesForMembers> _typeRules = new Dictionary<Type, RolesForMembers>();

        [NonSerialized]
        private RolesForMembers _shared;
        [NonSerialized]
        private RolesForMembers _instance;
        [NonSerialized]
        private RolesForMembers _loading;

        internal AuthorizationRules() { }

        internal void LoadTypeRules(Type type, Action addAuthorizationRules)
        {
            RolesForMembers rules;
            lock (_typeRules)
                _typeRules.TryGetValue(type, out rules);
            if (rules == null)
            {
                lock (type)
                {
                    lock (_typeRules)
                        _typeRules.TryGetValue(type, out rules);
                    if (rules == null)
                    {
                        _loading = new RolesForMembers();
                        try
                        {
                            addAuthorizationRules();
                            rules = _loading;
                            lock (_typeRules)
                                _typeRules[type] = rules;
                        }
                        finally
                        {
                            _loading = null;
                        }
                    }
                }
            }
            _shared = rules;
        }

        private RolesForMembers Current
        {
            get
            {
                if (_loading != null)
                    return _loading;
                if (_instance == null)
                    _instance = new RolesForMembers();
                return _instance;
            }
        }

        public void AllowRead(string propertyName, params string[] roles) { Current.Add("AllowRead", propertyName, roles); }
        public void DenyRead(string propertyName, params string[] roles) { Current.Add("DenyRead", propertyName, roles); }
        public void AllowWrite(string propertyName, params string[] roles) { Current.Add("AllowWrite", propertyName, roles); }
        public void DenyWrite(string propertyName, params string[] roles) { Current.Add("DenyWrite", propertyName, roles); }
        public void AllowExecute(string methodName, params string[] roles) { Current.Add("AllowExecute", methodName, roles); }
        public void DenyExecute(string methodName, params string[] roles) { Current.Add("DenyExecute", methodName, roles); }
        public void AllowRead(IPropertyInfo propertyInfo, params string[] roles) { AllowRead(propertyInfo.Name, roles); }
        public void DenyRead(IPropertyInfo propertyInfo, params string[] roles) { DenyRead(propertyInfo.Name, roles); }
        public void AllowWrite(IPropertyInfo propertyInfo, params string[] roles) { AllowWrite(propertyInfo.Name, roles); }
        public void DenyWrite(IPropertyInfo propertyInfo, params string[] roles) { DenyWrite(propertyInfo.Name, roles); }

        private List<string> Roles(string kind, string member)
        {
            List<string> result = new List<string>();
            if (_shared != null && _shared.Get(kind, member) != null)
                result.AddRange(_shared.Get(kind, member));
            if (_instance != null && _instance.Get(kind, member) != null)
                result.AddRange(_instance.Get(kind, member));
            return result;
        }

        private static bool UserInAny(List<string> roles)
        {
            IPrincipal user = ApplicationContext.User;
            if (user == null)
                return false;
            foreach (string role in roles)
                if (user.IsInRole(role))
                    return true;
            return false;
        }

        private bool Allowed(string allowKind, string denyKind, string member)
        {
            List<string> allow = Roles(allowKind, member);
            if (allow.Count > 0)
                return UserInAny(allow);
            List<string> deny = Roles(denyKind, member);
            if (deny.Count > 0)
                return !UserInAny(deny);
            return true;
        }

        public bool HasReadAllowedRoles(string propertyName) { return Roles("AllowRead", propertyName).Count > 0; }
        public bool HasReadDeniedRoles(string propertyName) { return Roles("DenyRead", propertyName).Count > 0; }
        public bool HasWriteAllowedRoles(string propertyName) { return Roles("AllowWrite", propertyName).Count > 0; }
        public bool HasWriteDeniedRoles(string propertyName) { return Roles("DenyWrite", propertyName).Count > 0; }
        public bool IsReadAllowed(string propertyName) { return UserInAny(Roles("AllowRead", propertyName)); }
        public bool IsReadDenied(string propertyName) { return UserInAny(Roles("DenyRead", propertyName)); }
        public bool IsWriteAllowed(string propertyName) { return UserInAny(Roles("AllowWrite", propertyName)); }
        public bool IsWriteDenied(string propertyName) { return UserInAny(Roles("DenyWrite", propertyName)); }

        internal bool CanRead(string propertyName) { return Allowed("AllowRead", "DenyRead", propertyName); }
        internal bool CanWrite(string propertyName) { return Allowed("AllowWrite", "DenyWrite", propertyName); }
        internal bool CanExecute(string methodName) { return Allowed("AllowExecute", "DenyExecute", methodName); }
    }
}
