/*
 * Each member has an explicit value, so reordering keeps its number; casting an unlisted integer
 * still succeeds without error.
 */
namespace Belmemex.client
{
    public enum ProductRights
    {
        SAGE_XRT_TREASURY_SIGNATURE = 400,
        SAGE_XRT_TREASURY_COMMUNICATION = 440,
        SAGE_XRT_COMMON_SERVICES = 600,
        SAGE_XRT_BUSINESS_EXCHANGE = 1000,
        SAGE_XRT_TREASURY = 3000,
        SAGE_XRT_FUNCTIONAL_SERVICE = 6000
    }
}
