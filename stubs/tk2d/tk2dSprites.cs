// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite, tk2dSpriteDefinition): they keep colour, size and bounds; nothing is drawn.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition {
	// Local bounds as centre and size.
	public Vector3[] boundsData = { Vector3.zero, Vector3.one };
	public Vector2 texelSize = Vector2.one;
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();

	public Bounds GetBounds() {
		return new Bounds(CurrentSprite.boundsData[0], CurrentSprite.boundsData[1]);
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dSlicedSprite : tk2dBaseSprite {
	public Vector2 dimensions = new Vector2(50, 50);
	public float borderLeft, borderRight;
}

public class tk2dClippedSprite : tk2dBaseSprite {
	public Vector2 clipTopRight = Vector2.one;
}
