namespace Csrs.Stage2.Common.Interactions
{
    /// <summary>
    /// Arguments of IGenericInteractionRequest.Raised: the entity of the interaction, typed.
    /// </summary>
    public class GenericInteractionRequestEventArgs<T> : System.EventArgs
    {
        public GenericInteractionRequestEventArgs(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; private set; }
    }
}
