namespace VALNEVIK.AccountRight.API.Core.Domain
{
    /// <summary>
    /// The context, such as a company file, that a repository works against; the library's callers
    /// implement it.
    /// </summary>
    public interface IRepositoryContext
    {
    }
}
