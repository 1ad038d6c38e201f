/*
 * Error codes grouped by tens: adapter, then sending and V24 mode switching, then message format
 * and data checks.
 */
namespace ZendaRio
{
    public enum EErrQUALAREL
    {
        NO_ERR = 0,
        ERR_ADAPTER = 10,
        ERR_SEND = 20,
        ERR_ACTIVATE_V24_MODE = 21,
        ERR_DEACTIVATE_V24_MODE = 22,
        ERR_FORMAT = 30,
        ERR_HEADER = 31,
        ERR_CHECKSUM = 32,
        ERR_PARSEDATA = 33,
        ERR_LENDATA = 34,
    };
}
