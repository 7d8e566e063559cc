using System;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// A controller that creates the business objects its actions bind (CMModelBinder asks it for
    /// the object to bind the posted values onto).
    /// </summary>
    public interface ICMModel
    {
        object Create(Type modelType);
    }

    /// <summary>
    /// A view model that carries one model object (ViewModelBase).
    /// </summary>
    public interface IViewModel
    {
        object ModelObject { get; set; }
    }
}
