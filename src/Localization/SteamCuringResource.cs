/*
 * Declares the empty SteamCuringResource class in the localization namespace.
 */
namespace Zalvotia.Ics.SteamCuring.Localization;

public class SteamCuringResource;
