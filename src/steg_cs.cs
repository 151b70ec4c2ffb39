/// <summary>
/// Stegosaurus model. Its tag name is "Dino4".
/// </summary>
public class steg_cs : walker_cs {

	public override void Awake() {
		setTagName("Dino4");
		base.Awake ();
	}
}
