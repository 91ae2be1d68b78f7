using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// The background of a document or control: a fill and a standard or image frame. Extends
	/// NBackgroundBase with properties and ShowEditor.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	[TypeConverter(typeof(NBrowseablePropertyConverter))]
	public class NBackground : NBackgroundBase
	{
		/// <summary>
		/// A white fill inside a standard frame.
		/// </summary>
		public NBackground()
		{
			m_FillEffect = new NFillEffect(Color.White);
			m_StandardFrame = new NStandardFrame();
			m_ImageFrame = new NImageFrame();
		}

		[Category("Appearance"), Description("The fill of the background.")]
		public NFillEffect FillEffect
		{
			get { return (NFillEffect)m_FillEffect; }
			set { m_FillEffect = value; }
		}

		[Category("Frame"), Description("Selects the standard frame, the image frame or no frame.")]
		public FrameType FrameType
		{
			get { return m_FrameType; }
			set { m_FrameType = value; }
		}

		[Category("Frame"), Description("The frame used when FrameType is Standard.")]
		public NStandardFrame StandardFrame
		{
			get { return (NStandardFrame)m_StandardFrame; }
			set { m_StandardFrame = value; }
		}

		[Category("Frame"), Description("The frame used when FrameType is Image.")]
		public NImageFrame ImageFrame
		{
			get { return (NImageFrame)m_ImageFrame; }
			set { m_ImageFrame = value; }
		}

		/// <summary>
		/// Copies fill, frames and frame type from another background.
		/// </summary>
		public void InitFromBackground(NBackground background)
		{
			NBackground copy = (NBackground)background.Clone();
			m_FrameType = copy.m_FrameType;
			m_FillEffect = copy.m_FillEffect;
			m_StandardFrame = copy.m_StandardFrame;
			m_ImageFrame = copy.m_ImageFrame;
		}

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
		}

		/// <summary>
		/// Edits a copy in the object editor; only OK copies the result back.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			NObjectForm of = new NObjectForm(true);
			of.m_ObjectIn = this;
			of.StartPosition = startPosition;
			of.Location = location;
			if (of.ShowDialog() == DialogResult.Cancel)
				return false;
			InitFromBackground((NBackground)of.m_ObjectOut);
			return true;
		}
	}
}
