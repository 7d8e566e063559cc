namespace CMRestBase.Models
{
    /// <summary>
    /// A model of the REST service mapped to and from its data-layer entity.
    /// </summary>
    public interface ICMMapping<TModel, TEntity>
    {
        /// <summary>Copies the model onto the entity (a new entity when obj is null).</summary>
        void ConvertTo(ref TEntity obj);

        /// <summary>Fills the model from the entity and returns it.</summary>
        TModel ConvertFrom(TEntity obj);
    }
}
