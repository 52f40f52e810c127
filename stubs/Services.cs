// Stand-in for Volo.Abp.Ddd.Application: application services, read-only and CRUD, over a repository.
using System.Linq.Dynamic.Core;
using System.Security.Claims;
using AutoMapper;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Authorization;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Application.Services;

public interface IApplicationService : IRemoteService;

public abstract class ApplicationService : IApplicationService, ITransientDependency
{
    public IAbpLazyServiceProvider LazyServiceProvider { get; set; }
    /// <summary>
    /// LocalizationResource and ObjectMapperContext are never read in this stub; Volo.Abp uses them
    /// to pick the localizer and the object mapper.
    /// </summary>
    protected Type LocalizationResource { get; set; }
    protected Type ObjectMapperContext { get; set; }
    protected ICurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<ICurrentTenant>();
    protected IDataFilter DataFilter => LazyServiceProvider.LazyGetRequiredService<IDataFilter>();
    protected IMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IMapper>();

    /// <summary>
    /// Passes a name only when the principal has a Permission claim equal to it; Volo.Abp asks its
    /// authorization service, which resolves grants through permission value providers.
    /// </summary>
    protected Task CheckPolicyAsync(string name)
    {
        if (string.IsNullOrEmpty(name) || (Thread.CurrentPrincipal as ClaimsPrincipal)?.HasClaim("Permission", name) == true)
            return Task.CompletedTask;
        throw new AbpAuthorizationException(name);
    }
}

public abstract class ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(IRepository<TEntity, TKey> repository) : ApplicationService
    where TGetListInput : PagedAndSortedResultRequestDto
{
    protected IRepository<TEntity, TKey> Repository { get; } = repository;
    protected virtual string GetPolicyName { get; set; }
    protected virtual string GetListPolicyName { get; set; }

    public virtual async Task<TEntityDto> GetAsync(TKey id)
    {
        await CheckPolicyAsync(GetPolicyName);
        return await MapToGetOutputDtoAsync(await GetEntityByIdAsync(id));
    }

    public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
    {
        await CheckGetListPolicyAsync();
        var query = await CreateFilteredQueryAsync(input);
        var totalCount = query.Count();
        if (!input.Sorting.IsNullOrWhiteSpace())
            query = query.OrderBy(input.Sorting);
        return new PagedResultDto<TEntityDto>(totalCount, await MapToGetListOutputDtosAsync(query.PageBy(input.SkipCount, input.MaxResultCount).ToList()));
    }

    protected virtual Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input) => Repository.WithDetailsAsync();
    protected virtual Task<TEntity> GetEntityByIdAsync(TKey id) => Repository.GetAsync(id);
    protected virtual Task<TEntityDto> MapToGetOutputDtoAsync(TEntity entity) => Task.FromResult(ObjectMapper.Map<TEntity, TEntityDto>(entity));
    protected virtual Task<List<TEntityDto>> MapToGetListOutputDtosAsync(List<TEntity> entities) => Task.FromResult(ObjectMapper.Map<List<TEntity>, List<TEntityDto>>(entities));
    protected virtual Task CheckGetListPolicyAsync() => CheckPolicyAsync(GetListPolicyName);
}

public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(IRepository<TEntity, TKey> repository)
    : ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(repository)
    where TGetListInput : PagedAndSortedResultRequestDto
{
    protected virtual string CreatePolicyName { get; set; }
    protected virtual string UpdatePolicyName { get; set; }
    protected virtual string DeletePolicyName { get; set; }

    public virtual async Task<TEntityDto> CreateAsync(TCreateInput input)
    {
        await CheckPolicyAsync(CreatePolicyName);
        return await MapToGetOutputDtoAsync(await Repository.InsertAsync(ObjectMapper.Map<TCreateInput, TEntity>(input)));
    }

    public virtual async Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input)
    {
        await CheckPolicyAsync(UpdatePolicyName);
        var entity = ObjectMapper.Map(input, await GetEntityByIdAsync(id));
        return await MapToGetOutputDtoAsync(await Repository.UpdateAsync(entity));
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        await CheckPolicyAsync(DeletePolicyName);
        await Repository.DeleteAsync(id);
    }
}
