/// <summary>
/// Hit part of an animal; the values match the literal indices passed to Apply_Damage.
/// </summary>
public enum PartType
{
	HEAD,
	BRAIN,
	HEART_,
	LUNGS,
	BODY
}
