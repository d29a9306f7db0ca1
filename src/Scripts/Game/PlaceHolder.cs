/*
 * Marks a spot in a section prefab where PlaceHolderSet puts a pooled object of the chosen type,
 * with a rotation offset. In the editor it draws a coloured gizmo unless _Hide is set.
 */
using UnityEngine;

public enum ePlaceHolderObjectType
{
	Obstacle_Triangle,
	Obstacle_1,
	Obstacle_2,
	Obstacle_3,
	Obstacle_4,
	Obstacle_5,
	Obstacle_6,
	Obstacle_7,
	Platform,
	Coin
}

public enum ePlaceHolderShape
{
	Shape_SolidSphere,
	Shape_WireCube,
	Shape_WireSphere
}

#region PlaceHolder

public class PlaceHolder : MonoBehaviour
{
	public ePlaceHolderObjectType _Type;
	public ePlaceHolderShape _Shape;
	public bool _Hide;
	public Vector3 _RotationOffset = new Vector3(0, 0, 0); 
	public Color _Color = new Color(1, 1, 1, 1);
	public float _Speed = 18;
	
	[Range(1, 10)]
	public int _MinDifficulty = 1;
	
	[Range(1, 10)]
	public int _MaxDifficulty = 1;
	
	[Range(0, 1)]
	public float _Probability = 1;
	
	
	Mesh _Mesh;
	
	void OnDrawGizmos()
	{
		if(_Hide != true)
		{
			Vector3 scale = transform.localScale;
			
			float rad = 1;
			
			// The sphere radius is the smallest scale axis; for example, scale (2, 1, 3) gives 1.
			rad = Mathf.Min(new float[]{scale.x, scale.y, scale.z});
			
			Gizmos.color = _Color;
			
			switch(_Shape)
			{
				case ePlaceHolderShape.Shape_SolidSphere:
					Gizmos.DrawSphere(transform.position, rad);
					break;
				case ePlaceHolderShape.Shape_WireCube:
					// The cube uses the full local scale as its size.
					Gizmos.DrawWireCube(transform.position, transform.localScale);
					break;
				case ePlaceHolderShape.Shape_WireSphere:
					Gizmos.DrawWireSphere(transform.position, rad);
					break;
			}
		}
	}
}

#endregion
