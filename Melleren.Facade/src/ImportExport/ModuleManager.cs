/*
 * Finds data-exchange import and export processors by reflection and creates instances of them. A
 * processor is named by an "assembly:class" string, which the string overloads split before
 * passing the parts on. The two-argument overloads then load the assembly from the module
 * directory, or use this assembly when no assembly is named, and create the class through its
 * parameterless constructor. The listing methods scan the module directory for matching DLLs and
 * create each non-abstract IImport or IExport type to read its name and description. They return
 * ProcessorInfo entries naming the file and the class, which the create overloads accept.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Melleren.Facade.ImportExport
{
	/// <summary>
	/// Describes one installed processor: AssemblyName is a file name inside the module directory
	/// and ClassName is a full type name, the same two parts the two-argument create overloads
	/// take.
	/// </summary>
	public class ProcessorInfo
	{
		public string Name = string.Empty;
		public string Description = string.Empty;
		public string AssemblyName = string.Empty;
		public string ClassName = string.Empty;
	}

	public class ModuleManager
	{
		private string m_sModuleDir;

		public ModuleManager()
		{
			// The module directory is the folder of the file this type's module was loaded from.
			FileInfo fileInfo = new FileInfo(this.GetType().Module.FullyQualifiedName);
			m_sModuleDir = fileInfo.Directory.FullName;
			if (!String.IsNullOrEmpty(ModuleManager.ModuleSubDir))
			{
				m_sModuleDir += @"\";
			}
		}

		public const string ModuleSubDir = null;

		public string ModuleDirectory
		{
			get { return m_sModuleDir; }
		}

		public const char AssemblyClassSeperator = ':';
				
		public IImport CreateImportProcessor(string sImportDefType)
		{
			string sImportAssembly, sImportClass;
			// Format is "assembly:class"; without the separator the class is looked up in this
			// assembly. Example: "Melleren.DataExchange.Csv.dll:Ns.CsvImport" splits at the colon.
			int sep = sImportDefType.IndexOf(AssemblyClassSeperator);
			if (sep >= 0)
			{
				sImportAssembly = sImportDefType.Substring(0, sep);
				// Takes everything after the first colon, so the class part may itself contain
				// colons; "a.dll:" gives an empty class name.
				sImportClass = sImportDefType.Substring(sep+1, sImportDefType.Length - sep - 1);
			}
			else 
			{
				sImportAssembly = null;
				sImportClass = sImportDefType;
			}
			return CreateImportProcessor(sImportAssembly, sImportClass);
		}

		public IImport CreateImportProcessor(string assemblyName, string className)
		{
			Assembly ass;
			if (String.IsNullOrEmpty(assemblyName))
			{
				ass = Assembly.GetAssembly(this.GetType());
			}
			else
			{
				// The assembly name is resolved against ModuleDirectory; if the name is already
				// rooted, Path.Combine returns it unchanged.
				ass = Assembly.LoadFrom(Path.Combine(ModuleDirectory, assemblyName));
			}
			// With throwOnError set to true, a class that is not found raises an exception instead
			// of returning null.
			Type impClass = ass.GetType(className, true);
			if (impClass != null)
			{
				// The type needs a public parameterless constructor, and the cast throws
				// InvalidCastException if it does not implement IImport.
				return (IImport)Activator.CreateInstance(impClass);
			}
			return null;
		}

		public IExport CreateExportProcessor(string sExportDefType)
		{
			string sExportAssembly, sExportClass;
			// Splits the string at the first colon, the same way as for import processors.
			int sep = sExportDefType.IndexOf(AssemblyClassSeperator);
			if (sep >= 0)
			{
				sExportAssembly = sExportDefType.Substring(0, sep);
				sExportClass = sExportDefType.Substring(sep+1, sExportDefType.Length - sep - 1);
			}
			else 
			{
				sExportAssembly = null;
				sExportClass = sExportDefType;
			}
			return CreateExportProcessor(sExportAssembly, sExportClass);
		}

		/// <summary>
		/// Mirrors the import overload: an empty assembly name means this assembly.
		/// </summary>
		public IExport CreateExportProcessor(string assemblyName, string className)
		{
			Assembly ass;
			if (String.IsNullOrEmpty(assemblyName))
			{
				ass = Assembly.GetAssembly(this.GetType());
			}
			else
			{
				ass = Assembly.LoadFrom(Path.Combine(ModuleDirectory, assemblyName));
			}
			Type exportClass = ass.GetType(className, true);
			if (exportClass != null)
			{
				return (IExport)Activator.CreateInstance(exportClass);
			}
			return null;
		}

		public ProcessorInfo[] ListInstalledExportProcessors()
		{
			List<ProcessorInfo> arrayList = new List<ProcessorInfo>();
			DirectoryInfo dirInfo = new DirectoryInfo(ModuleDirectory);
			// Only files matching Melleren.DataExchange*.dll are scanned; each match is loaded into
			// the process and stays loaded.
			foreach (FileInfo fileInfo in dirInfo.GetFiles("Melleren.DataExchange*.dll"))
			{
                try
                {
                    // Only BadImageFormatException, raised for a file that is not a .NET assembly,
                    // is caught; any other load or GetTypes error ends the whole scan.
                    foreach (Type type in Assembly.LoadFrom(fileInfo.FullName).GetTypes())
                    {
                        if (!type.IsAbstract && type.GetInterface(typeof(IExport).FullName) != null)
                        {
                            ProcessorInfo info = new ProcessorInfo();
                            // Each processor type is created just to read its Name and
                            // Description, so its constructor runs while the list is built.
                            IExport exporter = (IExport)Activator.CreateInstance(type);

                            info.Name = exporter.Name;
                            info.Description = exporter.Description;
                            info.AssemblyName = fileInfo.Name;
                            info.ClassName = type.FullName;
                            arrayList.Add(info);
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                    // Datei is keine assembly muss ignoriert werden
                }
            }
			// Export entries come back in the order they were scanned; unlike the import list,
			// they are not sorted.
			return arrayList.ToArray();
		}

		public ProcessorInfo[] ListInstalledImportProcessors()
		{
			List<ProcessorInfo> arrayList = new List<ProcessorInfo>();
			DirectoryInfo dirInfo = new DirectoryInfo(ModuleDirectory);
			foreach (FileInfo fileInfo in dirInfo.GetFiles("Melleren.DataExchange*.dll"))
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(fileInfo.FullName).GetTypes())
                    {
                        if (!type.IsAbstract && type.GetInterface(typeof(IImport).FullName) != null)
                        {
                            ProcessorInfo info = new ProcessorInfo();
                            IImport imp = (IImport)Activator.CreateInstance(type);

                            info.Name = imp.Name;
                            info.Description = imp.Description;
                            info.AssemblyName = fileInfo.Name;
                            info.ClassName = type.FullName;
                            arrayList.Add(info);
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                    // Datei is keine assembly muss ignoriert werden
                }
            }

			// Sorts by Name with string.CompareTo, which compares by culture; a processor whose
			// Name is null makes this comparison throw.
			arrayList.Sort(delegate(ProcessorInfo a,ProcessorInfo b){return a.Name.CompareTo(b.Name);});
			return arrayList.ToArray();
		}
	}
}
