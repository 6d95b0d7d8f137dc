/*
 * Loads an assembly from a file path and appends its public types to lists the caller supplies.
 * OpenAssembly caches the exported types and sets an open flag. The enumerate methods read only
 * that cache, and CloseAssembly just clears the flag, so later enumeration adds nothing.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Jalrono.Util.Reflection
{
	public class AssemblyExtractor
	{
		public bool LogMsgs
		{
			get { return _shouldLog; }
			set { _shouldLog = value; }
		}

		public bool OpenAssembly(string strPath)
		{
			try
			{
				if (_shouldLog)
				{
					CRxErrorLogger.Info("AssemblyExtractor::Extracting types from {0}", strPath);
				}

				_assembly = Assembly.LoadFile(strPath);
				_exported = _assembly.GetExportedTypes();
				_isOpen = true;
			}
			catch (Exception e)
			{
				CRxErrorLogger.Error(e.Message);
				// The assembly opened before this one is no longer the one asked for.
				_isOpen = false;
			}

			return _isOpen;
		}

		public void CloseAssembly()
		{
			_isOpen = false;
		}

		/// <summary>
		/// Skips classes already in the list; returns the list's total count, not the number added,
		/// e.g. a list of 3 plus 2 new classes returns 5.
		/// </summary>
		public int EnumerateClasses(ArrayList alClasses)
		{
			if (_isOpen)
			{
				foreach (Type eType in _exported)
				{
					if (eType.IsClass)
					{
						if (!alClasses.Contains(eType))
						{
							if (_shouldLog)
							{
								CRxErrorLogger.Info("AssemblyExtractor::Extract class {0}", eType.FullName);
							}

							alClasses.Add(eType);
						}
					}
				}
			}

			return alClasses.Count;
		}

		/// <summary>
		/// Unlike EnumerateClasses, no check for types already present, so calling it twice adds
		/// each interface twice.
		/// </summary>
		public int EnumerateInterfaces(ArrayList alIfaces)
		{
			if (_isOpen)
			{
				foreach (Type eType in _exported)
				{
					if (eType.IsInterface)
					{
						if (_shouldLog)
						{
							CRxErrorLogger.Info("AssemblyExtractor::Extract interface {0}", eType.FullName);
						}

						alIfaces.Add(eType);
					}
				}
			}

			return alIfaces.Count;
		}

		private Type[] _exported;
		private Assembly _assembly;
		private bool _shouldLog;
		private bool _isOpen;
	}
}
