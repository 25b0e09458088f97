/*
 * ModelHandle wraps a native DgnCache pointer, optionally backed by a ModelReference that supplies
 * the pointer when it is first needed. Its three constructors differ in where the cache comes from
 * and which cleanup flags they record. Most properties share one lazy step: if m_dgnCache is null
 * and a model reference exists, the pointer is fetched from that reference, and then a
 * DgnDeprecated native function is called with it. Dispose routes to FreeNativeResources(true),
 * and the finalizer routes to CleanupOnFinalize. Active keeps a single static handle for the
 * active model. SheetDefinition is created on demand and refers back to its handle.
 */
using System;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Holds only a back-reference to the ModelHandle that created it.
    /// </summary>
    public class SheetDefinition
    {
		private ModelHandle m_modelHandle;

		internal SheetDefinition(ModelHandle modelHandleIn)
		{
            m_modelHandle = modelHandleIn;
		}

		public ModelHandle ModelHandle
		{
			get { return m_modelHandle; }
		}
    }

	/// <summary>
	/// Encapsulates a model reference.
	/// </summary>
    public partial class ModelHandle : IDisposable
	{
		/// <summary>
		/// Values are cast directly from dgnCache_getModelType, so they must keep their numeric
		/// values 0 and 7.
		/// </summary>
		public enum CellLibType
		{
			Graphic = 0,
			Point   = 7,
		};

		public enum ModelType
		{
			Normal		= 0,
			Sheet		= 1,
			Extraction  = 2,
		};

		/// <summary>
		/// Created by the first read of Active and returned by every later read.
		/// </summary>
		private static ModelHandle		s_activeModelHandle = null;

		private bool					m_disposed;
		private bool					m_needToUnloadModelRef;
		private bool					m_needToDisposeModelReference;
		private unsafe Bentley.DgnCache* m_dgnCache;
		private DgnFileObject			m_dgnFileObject;
		private ModelReference			m_modelReference;
		private SheetDefinition			m_sheetDefinition;

		/// <summary>
		/// Used to retrieve model handles obtained through another model reference.
		/// </summary>
        public unsafe ModelHandle(ModelReference modelReference, bool needToUnload)
        {
			m_modelReference		= modelReference;
			// Links the reference back to this handle. This constructor leaves
			// m_needToDisposeModelReference at its default of false.
			modelReference.ModelHandle = this;
			m_dgnCache				= m_modelReference.DgnCache;
			m_needToUnloadModelRef	= needToUnload;
			m_dgnFileObject			= null;
        }

		/// <summary>
		/// Used to retrieve model handles obtained through another reference.
		/// </summary>
		public unsafe ModelHandle(Bentley.Ustn.DgnModelRef* modelRef, bool needToUnload)
		{
			// A nonzero result wraps the pointer as a ReferenceAttachment, otherwise as a plain
			// ModelReference.
			if (0 != Bentley.DgnDeprecated.mdlModelRef_isReference(modelRef))
			{
				m_modelReference	= new ReferenceAttachment(modelRef);
			}
			else
			{
				m_modelReference	= new ModelReference(modelRef);
			}

			// The wrapper was created here, so this handle records that it must dispose it.
			m_needToDisposeModelReference = true;
			m_modelReference.ModelHandle = this;
			m_dgnCache				= m_modelReference.DgnCache;
			m_needToUnloadModelRef	= needToUnload;
			m_dgnFileObject			= null;
		}

		/// <summary>
		/// Used to retrieve model handles for temporary caches (model will not be unloaded when references are released)
		/// </summary>
		public unsafe ModelHandle(Bentley.DgnCache* dgnCache)
		{
			// There is no model reference, so if this pointer is null, the lazy lookups in the
			// properties have nothing to fall back on.
			m_dgnCache				= dgnCache;
			m_needToUnloadModelRef	= false;
			m_needToDisposeModelReference = false;
			m_dgnFileObject			= null;
		}

		~ModelHandle()
		{
			Dispose(false);
		}

		/// <summary>
		/// Release this model reference's resources.
		/// <para />Call this method or ReleaseModel to unload a model reference that 
		/// should not be its own keeper. 
		/// <para />This method is the same as ReleaseModel.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The explicit Dispose path frees native resources. The finalizer path does only the
		/// finalizer-specific cleanup.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeNativeResources(true);
			}
			else
			{
				CleanupOnFinalize();
			}
		}

		/// <summary>
		/// Releases this model reference's owned resources
		/// </summary>
		public void ReleaseModel()
		{
			if (null != this)
			{
				this.Dispose();
			}
		}

		public unsafe DgnFileObject DgnFileObject
		{
			get
			{
				if (null == m_dgnFileObject)
				{
					m_dgnFileObject = new DgnFileObject(Bentley.DgnDeprecated.dgnCache_getDgnFile(DgnCache), false);
				}
				return m_dgnFileObject;
			}
			private set
			{
				m_dgnFileObject = value;
			}
		}

		public unsafe Bentley.DgnCache* DgnCache
		{
			get 
			{
				// The pointer can still be null after this if the handle has no model reference.
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				return m_dgnCache;
			}
		}

		/// <summary>
		/// Get DgnModel cache pointer.
		/// </summary>
		public unsafe IntPtr DgnCachePtr
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				return (IntPtr)m_dgnCache;
			}
		}

		/// <summary>
		/// Get the model ID of this reference.
		/// </summary>
		public unsafe int ModelID
		{
			get 
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				if (null != m_dgnCache)
				{
					return Bentley.DgnDeprecated.dgnCache_getModelID(m_dgnCache);
				}
				// -1 signals that no cache pointer could be obtained.
				return -1;
			}
		}

		public unsafe bool Is3D
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				// True only when the native call returns exactly 1.
				return (1 == Bentley.DgnDeprecated.dgnCache_is3D(m_dgnCache));
			}
		}

		public unsafe bool CanBePlacedAsCell
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				// True when the queried model flag is zero or negative.
				return (0 >= Bentley.DgnDeprecated.dgnCache_getModelFlag(m_dgnCache, 3) ? true : false);
			}
		}

		public unsafe ModelType Type
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				return (ModelType)Bentley.DgnDeprecated.dgnCache_getModelType(m_dgnCache);
			}
		}

		public unsafe CellLibType CellType
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				// Reads the same native model-type value as Type, but casts it to CellLibType.
				return (CellLibType)Bentley.DgnDeprecated.dgnCache_getModelType(m_dgnCache);
			}
		}

		public SheetDefinition SheetDefinition
		{
			get
			{
				// Created on first access and reused after that.
				if (null == m_sheetDefinition)
				{
					m_sheetDefinition = new SheetDefinition(this);
				}
				return m_sheetDefinition;
			}
		}

		public unsafe double UORsPerMasterUnit
		{
			get
			{
				if (null == m_dgnCache)
				{
					ModelReference modelReference = m_modelReference;
					if (null != modelReference)
					{
						m_dgnCache = modelReference.DgnCache;
					}
				}
				return Bentley.DgnDeprecated.dgnCache_getUorPerMaster(m_dgnCache);
			}
		}

		/// <summary>
		/// Obtains a model handle to the active model.
		/// </summary>
		/// <returns>The active model</returns>
		public static ModelHandle Active
		{
			get
			{
				// The handle is created with needToUnload false, so it does not ask for the active
				// model to be unloaded.
				if (null == s_activeModelHandle)
				{
					s_activeModelHandle = new ModelHandle(ModelReference.Active, false);
				}
				return s_activeModelHandle;
			}
		}
    }
}
