/// <summary>
/// Lets a component receive integer damage through takeDmg, as TotemStats does.
/// </summary>
public interface ITakeDamage
{
	void takeDmg(int dmg);
}
