/*
 * Gives a list of checkers its own type, adding no members.
 */
using System.Collections.Generic;
using System.Windows;
using Checkers.Common;

namespace Checkers.Common
{
	public class CheckerList : List<Checker>
	{
	}
}
