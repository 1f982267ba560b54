/*
 * Declares a handler with no arguments and no result, for notifications carrying no data.
 */
namespace NoPCL
{
    public delegate void SimpleEventHandler();
}
