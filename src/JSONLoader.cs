/*
 * Declares a delegate type for a parameterless method that returns a LitJson IJsonWrapper.
 */
using LitJson;
public delegate IJsonWrapper WrapperFactory();
