/// <summary>
/// Terrain kinds: None (value 0), Forest1 to Forest3, and Water.
/// </summary>
public enum EnvironmentTerrain 
{
  None,
  Forest1,
  Forest2,
  Forest3,
  Water,
}
