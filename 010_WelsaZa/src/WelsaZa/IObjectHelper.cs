namespace WelsaZa
{
    /// <summary>
    /// Gives the mapper access to an entity's persistent member fields by member name (the names
    /// the mapping file lists, e.g. "_id"). The getter returns the field's value; the setter
    /// stores a value already converted to the field's type.
    /// </summary>
    public interface IObjectHelper
    {
        object this[string memberName] { get; set; }
    }
}
