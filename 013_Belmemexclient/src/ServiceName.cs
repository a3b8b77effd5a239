/*
 * Sixteen members numbered implicitly from XRTCOM at 0 to XRTSIGNCLI at 15; ToString returns the
 * member name exactly as spelled.
 */
namespace Belmemex.client
{
    public enum ServiceName
    {
        XRTCOM,
        XRTSIGN,
        SRA,
        RAPI,
        P5CWEB,
        P5COM,
        P5CAUT,
        XSMONITOR,
        BCPCOMM,
        COMSIGNAPI,
        SXA,
        SXT,
        BFL,
        XRTCOMADM,
        XRTSIGNADM,
        XRTSIGNCLI
    }
}
