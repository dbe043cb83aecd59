namespace Evsano.API.DTO
{
    /// <summary>
    /// The outcome of an operation as the portal's AJAX actions answer it (written from its callers: the licence
    /// deactivation and the panel custom export deletion answer ResultDTO&lt;bool&gt;(true)).
    /// </summary>
    public class ResultDTO<T>
    {
        public ResultDTO(T result)
        {
            Result = result;
        }

        public T Result { get; private set; }
    }
}
