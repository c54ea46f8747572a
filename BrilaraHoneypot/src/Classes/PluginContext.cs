/*
 * Loads a plugin assembly and its dependencies in a separate AssemblyLoadContext. Load first asks
 * AssemblyDependencyResolver, built from the plugin path, for a file path. If that fails, names
 * accepted by IsRuntimeAssembly are loaded through the default context so their types are shared
 * with the host.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
namespace Brilara.Honeypot.Classes
{
	public class PluginContext : AssemblyLoadContext
	{
		private readonly string path = string.Empty;
		private readonly AssemblyDependencyResolver _resolver;
		/// <summary>
		/// With isCollectible true the context can be unloaded once no references remain. The
		/// resolver reads the dependency data that sits beside pluginPath.
		/// </summary>
		public PluginContext(string pluginPath, bool isCollectible = false) : base(isCollectible)
		{
			path = pluginPath;
			_resolver = new AssemblyDependencyResolver(pluginPath);
		}

		protected override Assembly? Load(AssemblyName assemblyName)
		{
			if (assemblyName == null)
				return null;

			// Null when the plugin's dependency data does not list the requested assembly.
			string? dllPath = _resolver.ResolveAssemblyToPath(assemblyName);
			if (dllPath != null)
				return LoadFromAssemblyPath(dllPath);

			// Only try Platform assemblies as a last resort
			if (IsRuntimeAssembly(assemblyName))
				return _defaultContext.LoadFromAssemblyName(assemblyName);

			// Don't fall back to Default context - better to fail explicitly
			return null;
		}

		private static readonly AssemblyLoadContext _defaultContext = AssemblyLoadContext.Default;

		private static bool IsRuntimeAssembly(AssemblyName name)
		{
			string? simpleName = name.Name;

			if (string.IsNullOrEmpty(simpleName))
				return false;

			// Ordinal comparison keeps the match independent of culture. A null or empty simple
			// name has already returned false.
			return simpleName.StartsWith(LocalConstants.SystemAssemblyPrefix, StringComparison.Ordinal) ||
				simpleName.StartsWith(LocalConstants.MicrosoftAssemblyPrefix, StringComparison.Ordinal) ||
				(simpleName == LocalConstants.NetStandardAssembly) ||
				(simpleName == LocalConstants.MscorlibAssembly) ||
				(simpleName == LocalConstants.CoreLibAssembly);
		}

	}
}
