/// <summary>
/// Hit part of an animal, as passed to Apply_Damage.
/// </summary>
public enum PartType
{
	HEAD,
	BRAIN,
	HEART_,
	LUNGS,
	BODY
}
