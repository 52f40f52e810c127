// Stand-in for Volo.Abp.Authorization: thrown when the signed-in principal lacks a permission.
namespace Volo.Abp.Authorization;

public class AbpAuthorizationException(string message) : AbpException(message);
