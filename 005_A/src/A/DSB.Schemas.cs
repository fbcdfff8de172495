/*
 * Builds, on each read of the static IL property, a fresh XmlSchemaSet from ten XML schema
 * documents embedded as manifest resources in the executing assembly. Each resource name is N
 * followed by the string DER.Z returns for a fixed number, and the schemas are added in a fixed
 * order.
 */
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
namespace A
{
	public abstract partial class DSB : RSB
	{
		
		/// <summary>
		/// Each access builds a new set, so changes made to one returned set never reach another
		/// caller's set.
		/// </summary>
		public static XmlSchemaSet IL
		{
			get
			{
				// Resources are looked up in the assembly that holds this code, not in the
				// caller's assembly.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				XmlSchemaSet schemaSet = new System.Xml.Schema.XmlSchemaSet();
				System.IO.Stream stream;
				System.Xml.XmlTextReader reader;
				stream = assembly.GetManifestResourceStream(N + DER.Z(6028));
				reader = new System.Xml.XmlTextReader(stream);
				// A null target namespace makes Add take the targetNamespace declared inside the
				// schema document itself.
				schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(6057));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema dataTableSchema = schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(6090));
				reader = new System.Xml.XmlTextReader(stream);
				schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(1555));
				reader = new System.Xml.XmlTextReader(stream);
				schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(6131));
				reader = new System.Xml.XmlTextReader(stream);
				schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(1618));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema referenceSchema1 = schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(1675));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema referenceSchema2 = schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(6156));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema referenceSchema3 = schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(6191));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema referenceSchema4 = schemaSet.Add(null, reader);
				stream = assembly.GetManifestResourceStream(N + DER.Z(1728));
				reader = new System.Xml.XmlTextReader(stream);
				System.Xml.Schema.XmlSchema referenceSchema5 = schemaSet.Add(null, reader);
				// The set is returned without calling Compile, so IsCompiled is still false at
				// this point.
				return schemaSet;
			}
		}
	}
}
