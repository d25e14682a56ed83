/*
 * Declares a method attribute whose constructor takes a Type and stores nothing, plus the native
 * plugin name.
 */
using System;

namespace IIPSMobile
{

[AttributeUsage(AttributeTargets.Method)]  
public sealed class MonoPInvokeCallbackAttribute : System.Attribute  
{  
    public MonoPInvokeCallbackAttribute( Type t )  
    {   
	}  
}  

public class IIPSPluginName
{
	public const string pluginName = "apollo";
}

}
