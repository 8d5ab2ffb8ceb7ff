/*
 * Contract for passing a transform to a component that shows a name.
 */
using UnityEngine;
using Library11x11;

namespace Viewer
{
	public interface IClickNameBroadcaster
	{

		void ShowMyName( Transform myTr );
	}
}
