/*
 * Holds one DataTransformationService, created when the class initialises and shared by every
 * caller through Instance.
 */
using Torrira.DTS;
using Torrira.Resources.ResourceManager;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
	public static class DtsServiceHelper
	{
		private static readonly DataTransformationService instance =
				new DataTransformationService();


		public static DataTransformationService Instance => instance;
	}
}
