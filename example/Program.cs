/*
 * Console demo of the steam curing client service: signs in, starts the ABP application, creates
 * two clients, binds a component to the first, caches a live reading for it and prints every
 * client with the reading the list returns.
 */
using System.Security.Claims;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.SteamCuring;
using Zalvotia.Ics.SteamCuring.Clients;
using Zalvotia.Ics.SteamCuring.Clients.Dtos;
using Zalvotia.Ics.SteamCuring.Records.Dtos;

// Permission checks read claims of type Permission from Thread.CurrentPrincipal, so it is set
// before any call; "Client.Create" becomes "SteamCuring.SteamCuringClient.Create".
Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new[] { "Client", "Client.Create", "BeamManagement" }
    .Select(p => new Claim("Permission", "SteamCuring.SteamCuring" + p))));
using var application = AbpApplicationFactory.Create<SteamCuringApplicationModule>();
application.Initialize();
var clients = application.ServiceProvider.GetRequiredService<SteamCuringClientAppService>();

var bound = await clients.CreateAsync(new CreateUpdateSteamCuringClientDto { Code = "C01", Name = "Chamber 1" });
await clients.CreateAsync(new CreateUpdateSteamCuringClientDto { Code = "C02", Name = "Chamber 2" });
await clients.BindComponentAsync(bound.Id, new BindComponentSteamCuringClientDto { ComponentName = "Beam 7" });
await application.ServiceProvider.GetRequiredService<SteamCuringCacheManager>().SetRecordAsync(
    new SteamCuringRecordDto { ClientId = bound.Id, Status = 1, Humidity = 92.5, Temperature1 = 55 });

foreach (var c in (await clients.GetAllListAsync()).Items)
    Console.WriteLine($"{c.Code} {c.ComponentName}: status {c.Status}, {c.Humidity}% RH, {c.Temperature1} °C");
