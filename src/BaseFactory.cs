/*
 * Keeps an ArrayList field that subclasses fill; GetTypes returns null unless overridden.
 */
using System.Collections;

public class BaseFactory {
	
	//Armazena cada classe tradutora
	protected ArrayList types;
	
	public virtual ArrayList GetTypes(){return null;}
	
	protected void CleanTypes(){
		// Replaces the list with a new empty one, so items added before are no longer in types.
		types = new ArrayList();
	}
	
}
