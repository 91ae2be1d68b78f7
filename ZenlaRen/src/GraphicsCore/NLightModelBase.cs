namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The lights of a scene: the light sources, the global ambient light and the lighting
	/// switches. SetPredefinedScheme fills it with one of the predefined light schemes.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NLightModelBase
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ArrayList m_LightSourceCollection;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NInternalColor m_GlobalAmbientLight;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bEnableLighting;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bLocalViewpointLighting;

		public NLightModelBase()
		{
			m_LightSourceCollection = new ArrayList();
			m_GlobalAmbientLight = new NInternalColor(Color.FromArgb(51, 51, 51));
			m_bEnableLighting = true;
			m_bLocalViewpointLighting = false;
		}

		/// <summary>
		/// Creates a light source of the type the collection holds; derived models return their
		/// own light source class.
		/// </summary>
		protected virtual NLightSourceBase CreateLightSource()
		{
			return new NLightSourceBase();
		}

		/// <summary>
		/// Replaces the light sources by those of a predefined scheme. LightScheme.None leaves no
		/// light source and turns lighting off.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetPredefinedScheme(LightScheme scheme)
		{
			m_LightSourceCollection.Clear();
			m_bLocalViewpointLighting = false;
			m_bEnableLighting = scheme != LightScheme.None;
			m_GlobalAmbientLight = new NInternalColor(Color.FromArgb(51, 51, 51));

			switch (scheme)
			{
				case LightScheme.SoftTopLeft:
					AddLight(-1, 1, 1, Color.FromArgb(60, 60, 60), Color.FromArgb(200, 200, 200), Color.FromArgb(40, 40, 40));
					break;
				case LightScheme.SoftFrontal:
					AddLight(0, 0, 1, Color.FromArgb(60, 60, 60), Color.FromArgb(200, 200, 200), Color.FromArgb(40, 40, 40));
					break;
				case LightScheme.SoftTopRight:
					AddLight(1, 1, 1, Color.FromArgb(60, 60, 60), Color.FromArgb(200, 200, 200), Color.FromArgb(40, 40, 40));
					break;
				case LightScheme.ShinyTopLeft:
					AddLight(-1, 1, 1, Color.FromArgb(40, 40, 40), Color.FromArgb(220, 220, 220), Color.White);
					break;
				case LightScheme.ShinyFrontal:
					AddLight(0, 0, 1, Color.FromArgb(40, 40, 40), Color.FromArgb(220, 220, 220), Color.White);
					break;
				case LightScheme.ShinyTopRight:
					AddLight(1, 1, 1, Color.FromArgb(40, 40, 40), Color.FromArgb(220, 220, 220), Color.White);
					break;
				case LightScheme.MetallicLustre:
					AddLight(-1, 1, 1, Color.FromArgb(30, 30, 30), Color.FromArgb(160, 160, 160), Color.White);
					AddLight(1, -1, 1, Color.Black, Color.FromArgb(100, 100, 100), Color.White);
					break;
				case LightScheme.NorthernLights:
					AddLight(-1, 1, 1, Color.FromArgb(30, 30, 30), Color.FromArgb(120, 160, 255), Color.FromArgb(200, 200, 255));
					AddLight(1, 1, 1, Color.FromArgb(30, 30, 30), Color.FromArgb(120, 255, 160), Color.FromArgb(200, 255, 200));
					AddLight(0, -1, 1, Color.Black, Color.FromArgb(180, 180, 180), Color.FromArgb(80, 80, 80));
					break;
			}
		}

		/// <summary>
		/// Adds a directional light shining from the given direction.
		/// </summary>
		private void AddLight(float x, float y, float z, Color ambient, Color diffuse, Color specular)
		{
			NLightSourceBase lightSource = CreateLightSource();
			lightSource.SetLightSourceType(LightSourceType.Directional);
			lightSource.m_Direction.x = x;
			lightSource.m_Direction.y = y;
			lightSource.m_Direction.z = z;
			lightSource.m_AmbientColor = new NInternalColor(ambient);
			lightSource.m_DiffuseColor = new NInternalColor(diffuse);
			lightSource.m_SpecularColor = new NInternalColor(specular);
			m_LightSourceCollection.Add(lightSource);
		}
	}
}
