/*
 * A struct wrapping a string-keyed dictionary of ConfigDocument objects.
 */
using System.Collections.Generic;

namespace SharedLogicUtils.Config.Models
{
	public struct ConfigDocumentList
	{
		public Dictionary<string, ConfigDocument> documents;
	}
}
