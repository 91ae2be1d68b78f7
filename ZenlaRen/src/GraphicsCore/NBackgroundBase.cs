using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>Defines class BackgroundBase.</summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
	public class NBackgroundBase : ICloneable
	{
		/// <summary>Constructor of the class NBackgroundBase.</summary>
		public NBackgroundBase()
		{
			m_FrameType = FrameType.Standard;
		}

		/// <summary>Makes a copy of the background base.</summary>
		/// <returns>The copy of the background base.</returns>
		public object Clone()
		{
			// The copy is made through NReflectorReplicator instead of field by field.
			NReflectorReplicator reflectorReplicator = new NReflectorReplicator();
			return reflectorReplicator.Replicate(this);
		}

		/// <summary>
		/// This function renders the NBackgroundBase
		/// </summary>
		/// <param name="device">NGraphicsDevice</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Render(NGraphicsDeviceBase device)
		{
			NFrame frame = null;
			// FrameType.None, or any other value, leaves frame null, so the fill is rendered
			// without a frame.
			switch (m_FrameType)
			{
				case FrameType.Standard :
					frame = m_StandardFrame;
					break;
				case FrameType.Image :
					frame = m_ImageFrame;
					break;
			}
            
			device.BackgroundRenderer.RenderBackground(m_FillEffect, frame);
		}
        
		/// <summary>
		/// This function renders the foreground of NFrame based on the FrameType
		/// </summary>
		/// <param name="device">NGraphicsDevice</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void RenderFrameForeground(NGraphicsDeviceBase device)
		{
			// The foreground is rendered only for Standard and Image frames, and the frame used
			// matches the one chosen in Render.
			switch (m_FrameType)
			{
				case FrameType.None:
					return;
				case FrameType.Standard :
					device.BackgroundRenderer.RenderFrameForeground(m_StandardFrame);
					return;
				case FrameType.Image :
					device.BackgroundRenderer.RenderFrameForeground(m_ImageFrame);
					return;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public  FrameType m_FrameType;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  NStandardFrameBase m_StandardFrame;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  NImageFrameBase m_ImageFrame;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  NFillEffectBase m_FillEffect;
	}
}
