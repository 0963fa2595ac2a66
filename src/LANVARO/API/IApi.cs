namespace CALRIBEX.LANVARO.API
{
    public interface IApi
    {
        void Execute(IAPIContext context);
    }

    public abstract class Api : IApi
    {
        public abstract void Execute(IAPIContext context);
    }

    /// <summary>
    /// An API that can be called without signing in.
    /// </summary>
    public interface IAnonymousApi
    {
    }

    /// <summary>
    /// An API that serves content that does not need the entity store.
    /// </summary>
    public interface IStaticContentApi
    {
    }
}
