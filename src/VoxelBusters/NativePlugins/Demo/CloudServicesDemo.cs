/*
 * Declares a cloud-services demo class built on NPDisabledFeatureDemo, with an empty body.
 */
using UnityEngine;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class CloudServicesDemo : NPDisabledFeatureDemo
	{   
	}
}
