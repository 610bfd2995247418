/*
 * Attribute, allowed more than once on a class or field, that names a member and gives its byte
 * index and type.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, AllowMultiple = true)]
public class MemberAttribute : Attribute
{
	public string name;
	public byte index;
	public Type type;
	
	public MemberAttribute(string name, byte index, Type type)
	{
		this.name = name;
		this.index = index;
		this.type = type;
	}
}
