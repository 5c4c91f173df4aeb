/*
 * Scene-serialized component holding a level's badge budget threshold, 1500 by default, exposed
 * read-only.
 */
using CS.Serializer;
using UnityEngine;

[SerializeWithScene]
public class LevelBadgeConfiguration : MonoBehaviour
{
	public int BadgeBudgetThreshold => _badgeBudgetThreshold;

	[SerializeField]
	[SerializeDataWithScene(1)]
	private int _badgeBudgetThreshold = 1500;
}
