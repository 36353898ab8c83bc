/*
 * Pairs a props hashtable with a timestamp; the one-argument constructor stamps the current local
 * time.
 */
using System;
using System.Collections;

public class DecorationPropsSerializer {

	public DecorationPropsSerializer() {

	}

	public DecorationPropsSerializer(Hashtable props) {
		this.propsData = props;
		this.appPauseTime = DateTime.Now;
	}

	public Hashtable propsData {
		get;
		set;
	}

	public DateTime appPauseTime {
		get;
		set;
	}
}
