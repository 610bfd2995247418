using System.Collections.Generic;

namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// 数据类型枚举，对应公共协议
    /// </summary>
    public enum DataTypes : byte
    {
        /// <summary>
        /// Members take 0 to 7 in declaration order, BYTE 0 through STRING 7, and that byte is the
        /// shared protocol code, so add new types only at the end.
        /// </summary>
        BYTE,      //byte   
        BOOL,      //bool
        SHORT,     //int16
        INT,       //int32 
        LONG,      //int64
        FLOAT,     //float 
        DOUBLE,    //double
        STRING     //utf8string
    }

    /// <summary>
    /// 协议结构接口，
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// 构建发送用的字节数组，一般在协议头构建好后，调用该接口
        /// </summary>
        byte[] ToArray();

        /// <summary>
        /// 返回命令的头部信息
        /// </summary>
        /// <returns>MessageHead</returns>
        MessageHead Head();
    }

    /// <summary>
    /// 协议包数据处理接口
    /// </summary>
    interface NetPackageHandler
    {
        /// <summary>
        /// 根据reader将数据读入包装器中，将组装后的结构返回
        /// </summary>
        List<ICommand> Put(byte[] data, int offset, int count);

        /// <summary>
        /// 将组装完成的协议，放入队列中
        /// </summary>
        List<ICommand> Decode();
    }
}
