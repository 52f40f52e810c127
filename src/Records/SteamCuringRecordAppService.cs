/*
 * Serves read-only queries over steam-curing records: filtered paged lists from the database, a
 * per-component list, and the latest cached record per client. The cache-backed methods read
 * through SteamCuringCacheManager by client id. When a client has no cached record, they return a
 * placeholder DTO that carries only the client id, so callers always get one entry per client
 * requested. The single-read and list policies share one name.
 */
using Zalvotia.Ics.SteamCuring.Clients;
using Zalvotia.Ics.SteamCuring.Localization;
using Zalvotia.Ics.SteamCuring.Records.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SteamCuring.Records;

public class SteamCuringRecordAppService :
        ReadOnlyAppService<
            SteamCuringRecord,
            SteamCuringRecordDto,
            Guid,
            SteamCuringRecordGetListInput>, ISteamCuringRecordAppService
{
    private readonly ISteamCuringRecordRepository _repository;
    private readonly ISteamCuringClientRepository _clientRepository;
    private readonly SteamCuringCacheManager _cacheManager;

    protected override string GetPolicyName { get; set; } = "SteamCuring.SteamCuringRecord";
    protected override string GetListPolicyName { get; set; } = "SteamCuring.SteamCuringRecord";

    public SteamCuringRecordAppService(
        ISteamCuringRecordRepository repository
        , ISteamCuringClientRepository clientRepository
        , SteamCuringCacheManager cacheManager)
            : base(repository)
    {
        _repository = repository;
        _clientRepository = clientRepository;
        _cacheManager = cacheManager;
    }
    /// <summary>
    /// Each WhereIf adds its condition only when that input field is set, so an empty input returns
    /// every record with details loaded.
    /// </summary>
    protected override async Task<IQueryable<SteamCuringRecord>> CreateFilteredQueryAsync(SteamCuringRecordGetListInput input)
        => (await _repository.WithDetailsAsync())
            .WhereIf(input.ComponentId.HasValue, x => x.ComponentId == input.ComponentId)
            .WhereIf(input.ClientId.HasValue, x => x.ClientId == input.ClientId)
            .WhereIf(!input.Code.IsNullOrWhiteSpace(), x => x.Code.Contains(input.Code))
            .WhereIf(input.StartTime.HasValue, x => x.RecordTime >= input.StartTime)
            .WhereIf(input.EndTime.HasValue, x => x.RecordTime < input.EndTime)
            .WhereIf(input.StartDate.HasValue, x => x.RecordTime >= input.StartDate)
            .WhereIf(input.EndDate.HasValue, x => x.RecordTime < input.EndDate.Value.AddDays(1));

    /// <summary>
    /// Builds one DTO per client, in the order the repository returns clients, taking each from the
    /// cache or a placeholder.
    /// </summary>
    public virtual async Task<ListResultDto<SteamCuringRecordDto>> GetCacheListAsync()
    {
        await CheckGetListPolicyAsync();
        // Passing false loads clients without their details, since only their ids are used.
        var list = await _clientRepository.GetListAsync(false);
        var dtos = new List<SteamCuringRecordDto>();
        foreach (var client in list)
        {
            var dto = await _cacheManager.GetRecordAsync(client.Id);
            if (dto == null)
            {
                dto = new SteamCuringRecordDto { ClientId = client.Id };
            }
            dtos.Add(dto);
        }
        return new ListResultDto<SteamCuringRecordDto>(dtos);
    }
    public virtual async Task<SteamCuringRecordDto> GetCacheAsync(Guid clientId)
    {
        await CheckPolicyAsync(GetPolicyName);
        var dto = await _cacheManager.GetRecordAsync(clientId);
        if (dto == null)
        {
            dto = new SteamCuringRecordDto { ClientId = clientId };
        }
        return dto;
    }

    public virtual async Task<ListResultDto<SteamCuringRecordMinDto>> GetListByComponentIdAsync(Guid componentId)
    {
        await CheckGetListPolicyAsync();
        // Records with status 0 are left out of this list.
        var entities = await _repository.GetListAsync(_ => _.ComponentId == componentId && _.Status != 0);
        return new ListResultDto<SteamCuringRecordMinDto>(ObjectMapper.Map<List<SteamCuringRecord>, List<SteamCuringRecordMinDto>>(entities));
    }
}
