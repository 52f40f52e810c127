/*
 * Provides create, read, update and delete for steam curing clients, each guarded by a permission
 * name, plus two extra operations. List queries are narrowed by optional component, name and code
 * filters. GetAllListAsync returns every client without paging and overlays each with the latest
 * readings from its cached record. BindComponentAsync sets which component a client is bound to.
 */
using Zalvotia.Ics.SteamCuring.Clients.Dtos;
using Zalvotia.Ics.SteamCuring.Records.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SteamCuring.Clients;

public class SteamCuringClientAppService(
    ISteamCuringClientRepository repository,
    SteamCuringCacheManager cacheManager
    ) : CrudAppService<SteamCuringClient, SteamCuringClientDto, Guid,
    SteamCuringClientGetListInput, CreateUpdateSteamCuringClientDto, CreateUpdateSteamCuringClientDto>(repository), ISteamCuringClientAppService
{

    /// <summary>
    /// Get and list share one read permission, while create, update and delete each need their own.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "SteamCuring.SteamCuringClient";
    protected override string GetListPolicyName { get; set; } = "SteamCuring.SteamCuringClient";
    protected override string CreatePolicyName { get; set; } = "SteamCuring.SteamCuringClient.Create";
    protected override string UpdatePolicyName { get; set; } = "SteamCuring.SteamCuringClient.Update";
    protected override string DeletePolicyName { get; set; } = "SteamCuring.SteamCuringClient.Delete";

    protected override async Task<IQueryable<SteamCuringClient>> CreateFilteredQueryAsync(SteamCuringClientGetListInput input)
    {
        // Each filter applies only when its input is set. Name and code match by substring, so
        // "A1" matches "XA12".
        return (await base.CreateFilteredQueryAsync(input))
            .WhereIf(input.ComponentId.HasValue, x => x.ComponentId == input.ComponentId)
            .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
            .WhereIf(!input.Code.IsNullOrWhiteSpace(), x => x.Code.Contains(input.Code))
            ;
    }

    public virtual async Task<ListResultDto<SteamCuringClientDto>> GetAllListAsync()
    {
        // This method does not go through the base list path, so the list permission is checked
        // here.
        await CheckGetListPolicyAsync();
        var entities = await repository.GetListAsync();
        var dtos = await MapToGetListOutputDtosAsync(entities);


        foreach (var dto in dtos)
        {
            // This makes one cache lookup per client. A client with no cached record keeps the
            // status and reading values produced by mapping.
            var record = await cacheManager.GetRecordAsync(dto.Id);
            if (record != null)
            {
                dto.Status = record.Status;
                dto.WorkTime = record.WorkTime;
                dto.Humidity = record.Humidity;
                dto.Temperature1 = record.Temperature1;
                dto.Temperature2 = record.Temperature2;
                dto.Temperature3 = record.Temperature3;
            }
        }

        return new ListResultDto<SteamCuringClientDto>(dtos);
    }

    public virtual async Task<SteamCuringClientDto> BindComponentAsync(Guid id, BindComponentSteamCuringClientDto input)
    {
        // Binding needs the beam management permission, not the update permission, and it replaces
        // any component bound before.
        await CheckPolicyAsync("SteamCuring.SteamCuringBeamManagement");
        var entity = await GetEntityByIdAsync(id);
        entity.ComponentId = input.ComponentId;
        entity.ComponentName = input.ComponentName;
        await repository.UpdateAsync(entity);
        return await MapToGetOutputDtoAsync(entity);
    }

}
