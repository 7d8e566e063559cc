namespace ValviVik.PrireZa.Data
{
    public partial class EMPLOYEE
    {
        /// <summary>Links the group in the primary scope (see AddSecurityGroup(SecurityGrp, SecurityScope)).</summary>
        public void AddSecurityGroup(SecurityGrp g)
        {
            AddSecurityGroup(g, SecurityScope.Primary);
        }

        /// <summary>Unlinks the group from the primary scope (see RemoveSecurityGroup(SecurityGrp, SecurityScope)).</summary>
        public void RemoveSecurityGroup(SecurityGrp g)
        {
            RemoveSecurityGroup(g, SecurityScope.Primary);
        }
    }
}
