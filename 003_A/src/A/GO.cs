using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace A {
	class GO {
		static readonly Assembly	embeddedAssembly;
		/// <summary>
		/// Both handlers are attached before Assembly.Load, so ResolveAssembly can already serve
		/// that load.
		/// </summary>
		static GO() {
			AppDomain.CurrentDomain.ResourceResolve +=new ResolveEventHandler(GO.ResolveResource);
			AppDomain.CurrentDomain.AssemblyResolve +=new ResolveEventHandler(GO.ResolveAssembly);

			Assembly	executingAssembly =Assembly.GetExecutingAssembly();
			String		manifestName	  =GetManifestName(executingAssembly);
			embeddedAssembly			  =Assembly.Load(manifestName);
		}

		internal	static void M() {	/* No-op. The real code is in the static ctor above. */	}

		private	static Assembly ResolveAssembly(Object sender,ResolveEventArgs args) {
			Assembly	executingAssembly	=Assembly.GetExecutingAssembly();
			String		manifestName		=GetManifestName(executingAssembly);

			// Matched by prefix because args.Name is a full display name that begins with the
			// simple name plus '&'.
			if(args.Name.StartsWith(manifestName)==true) {
				Stream	stream=executingAssembly.GetManifestResourceStream(manifestName);
				Byte[]	buffer=RO.Q(97L,stream);
				return Assembly.Load(buffer);
			}

			return null;
		}

		private	static String GetManifestName(Assembly assembly) {
			String	assemblyname=assembly.FullName;
			Int32	i=assemblyname.IndexOf(',');

			if(i>=0) assemblyname=assemblyname.Substring(0,i);

			// we differentiate embedded assemblies like this
			return assemblyname+'&';
		}

		/// <summary>
		/// Returns null when the name is not among the embedded assembly's resources. It also
		/// returns null while embeddedAssembly is still unset.
		/// </summary>
		private static Assembly ResolveResource(Object sender,ResolveEventArgs args) {
			if(GO.embeddedAssembly!=null) {
				foreach (String str in GO.embeddedAssembly.GetManifestResourceNames()) if(str==args.Name) return GO.embeddedAssembly;
				return null;
			}
			return GO.embeddedAssembly;
		}

	}
}
