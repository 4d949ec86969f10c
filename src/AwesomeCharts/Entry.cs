/*
 * Base data point holding one serialized float value.
 */
using System.Linq;
using UnityEngine;
namespace AwesomeCharts
{
	[System.Serializable]
	public class Entry
	{
		[SerializeField] protected float value;

		public Entry()
		{
			value = 0;
		}

		public Entry(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// The getter clamps negatives to 0, so a stored -4 reads as 0 while the field still holds
		/// -4.
		/// </summary>
		public virtual float Value { get => Mathf.Max(value, 0); set => this.value = value; }
	}
}
