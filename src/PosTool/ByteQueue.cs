/*
 * Declares ByteQueue, an empty class with no fields or methods.
 */
namespace serial
{
    class ByteQueue
    {
    }
}
