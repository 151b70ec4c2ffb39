/// <summary>
/// Dimetrodon model. Its tag name is "Dino1".
/// </summary>
public class dime_cs : walker_cs {

	public override void Awake() {
		setTagName("Dino1");
		base.Awake ();
	}
}
