/*
 * Declares a conversion from a MessageHead and Stream to an ICommand.
 */
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Sellelio.Unity.Net.Client
{
    public interface ProtobufTransform
    {
        ICommand Transform(MessageHead head, System.IO.Stream stream);
    }
}
