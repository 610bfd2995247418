/*
 * Defines the protobuf-net contract for one activity task entry: three required int fields
 * numbered 1 to 3.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
    [ProtoContract(Name = @"ActiveInfo")]
    [global::System.Serializable]
    public partial class ActiveInfo : IExtensible
    {
        private int _active_task_id;
        private int _cur_num;
        private int _state;

        /// <summary>
        /// TwosComplement writes plain varints, so a negative value costs ten bytes. IsRequired
        /// makes protobuf-net write the field even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"active_task_id", DataFormat = DataFormat.TwosComplement)]
        public int active_task_id
        {
            get { return _active_task_id; }
            set { _active_task_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"cur_num", DataFormat = DataFormat.TwosComplement)]
        public int cur_num
        {
            get { return _cur_num; }
            set { _cur_num = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Holds fields that protobuf-net reads but this class does not declare, so they survive
        /// re-serialization. It is created only when createIfMissing asks for it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
