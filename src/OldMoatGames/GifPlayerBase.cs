/*
 * Enums for GIF player states and for choosing one of Unity's three storage path roots.
 */
using UnityEngine;

namespace OldMoatGames
{
	public enum GifPlayerState { PreProcessing, Loading, Stopped, Playing, Error, Disabled }
	public enum GifPath { StreamingAssetsPath, PersistentDataPath, TemporaryCachePath }

}
