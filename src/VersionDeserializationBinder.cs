using System;
using System.Runtime.Serialization;
/// <summary>
/// Binds each saved type name to the type of that name in the running assembly, whatever build
/// wrote it, so a save from another build still loads; other types bind as usual.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		return typeof(SaveData).Assembly.GetType(typeName);
	}
}
