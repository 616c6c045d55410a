/*
 * Gives each physic material its own surface settings. Each GroundMaterial entry links a
 * PhysicMaterial to tire mark, particle, grip and drag settings. GroundMaterialManager returns the
 * entry for a given material, or null if none matches.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EVP
{
	[System.Serializable]
	public class GroundMaterial
	{
		public enum SurfaceType
		{
			Hard,
			Soft
		}
		
		public PhysicMaterial physicMaterial;
		public TireMarksRenderer  marksRenderer;
		public TireParticleEmitter particleEmitter;
		public SurfaceType surfaceType;
		
		public float grip = 1;
		public float drag = 0.1f;
	}
	
	public class GroundMaterialManager : MonoBehaviour
	{
		public GroundMaterial[] groundMaterials = new GroundMaterial[0];
		
		public GroundMaterial GetGroundMaterial(PhysicMaterial physicMaterial)
		{
			for ( int i = 0, length = groundMaterials.Length; i < length; i++)
			{
				// Entries are checked in array order and the first match wins, so later duplicates
				// are never returned.
				if ( groundMaterials[i].physicMaterial == physicMaterial )
				{
					return groundMaterials[i];
				}
			}	
			return null;
		}
	}
}
