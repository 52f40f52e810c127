// Stand-in for Volo.Abp.Ddd.Domain: repositories, kept in memory as the database.
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity, TKey>
{
    Task<IQueryable<TEntity>> WithDetailsAsync();
    Task<List<TEntity>> GetListAsync(bool includeDetails = false);
    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
    Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate);
    Task<TEntity> GetAsync(TKey id);
    Task<TEntity> InsertAsync(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
    Task DeleteAsync(TKey id);
}

public class MemoryDbRepository<TEntity>(IServiceProvider serviceProvider) : IRepository<TEntity, Guid>, ISingletonDependency
    where TEntity : Entity<Guid>
{
    private readonly List<TEntity> _rows = [];

    public Task<IQueryable<TEntity>> WithDetailsAsync() => Task.FromResult(_rows.ToList().AsQueryable());
    public Task<List<TEntity>> GetListAsync(bool includeDetails = false) => Task.FromResult(_rows.ToList());
    public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate) => Task.FromResult(_rows.AsQueryable().Where(predicate).ToList());
    public Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate) => Task.FromResult(_rows.AsQueryable().FirstOrDefault(predicate));
    public async Task<TEntity> GetAsync(Guid id) => await FirstOrDefaultAsync(x => x.Id == id) ?? throw new EntityNotFoundException(id);

    public Task<TEntity> InsertAsync(TEntity entity)
    {
        if (entity.Id == Guid.Empty)
            entity.Id = Guid.NewGuid();
        _rows.Add(entity);
        return PublishChangedAsync(entity);
    }

    public Task<TEntity> UpdateAsync(TEntity entity) => PublishChangedAsync(entity);

    public async Task DeleteAsync(Guid id)
    {
        var entity = await FirstOrDefaultAsync(x => x.Id == id);
        if (_rows.Remove(entity))
            await PublishChangedAsync(entity);
    }

    /// <summary>
    /// Calls each handler directly and at once; Volo.Abp publishes entity change events through the
    /// local event bus when the unit of work completes.
    /// </summary>
    private async Task<TEntity> PublishChangedAsync(TEntity entity)
    {
        foreach (var handler in serviceProvider.GetServices<ILocalEventHandler<EntityChangedEventData<TEntity>>>())
            await handler.HandleEventAsync(new EntityChangedEventData<TEntity>(entity));
        return entity;
    }
}
