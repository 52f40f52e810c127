// Stand-in for Volo.Abp.MultiTenancy and Volo.Abp.Data: one tenant and no data filters, so nothing to change.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant;

    public interface ICurrentTenant
    {
        IDisposable Change(Guid? id);
    }

    public class CurrentTenant : ICurrentTenant, ISingletonDependency
    {
        public IDisposable Change(Guid? id) => NullDisposable.Instance;
    }
}

namespace Volo.Abp.Data
{
    public interface IDataFilter
    {
        IDisposable Disable<TFilter>();
    }

    public class DataFilter : IDataFilter, ISingletonDependency
    {
        public IDisposable Disable<TFilter>() => NullDisposable.Instance;
    }
}
