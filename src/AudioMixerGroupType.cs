/// <summary>
/// Names four audio mixer groups: master, background, effects and obstacle effects.
/// </summary>
public enum AudioMixerGroupType
{
    Master,
    Background,
    Effects,
    EffectsObstacles
}
