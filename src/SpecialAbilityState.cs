/// <summary>
/// Three states of a special ability; ReadyToActivate is the default zero value.
/// </summary>
public enum SpecialAbilityState
{
	ReadyToActivate,
	Active,
	OnCooldown
}
