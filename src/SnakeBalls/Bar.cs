/*
 * Pooled spawn item drawn as a bar; its Height and Width setters resize the image and the box
 * collider together, and its extent is half its height.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Bar")]
	[ExecuteInEditMode]
	[SelectionBase]
	public class Bar : SpawnItem
	{
		#region Props

		[SerializeField]
        float height = 2.1f;
		public float Height { get { return height; } set { if(height != value) { height = value; OnSizeChange(); } } }
		[SerializeField]
        float width = 0.16f;
		public float Width { get { return width; } set { if(width != value) { width = value; OnSizeChange(); } } }

        protected override float Extent { get { return Height * 0.5f; } }

		#endregion

		#region References

		public RectTransform imageRectTransform;
        public BoxCollider boxCollider;

        #endregion

        #region Private

        private void OnSizeChange()
		{
			var size = imageRectTransform.sizeDelta;
			// Dividing by the image's local scale makes the resulting world size match width and
			// height, and the collider takes the same local size.
			size.x = width / imageRectTransform.localScale.x;
			size.y = height / imageRectTransform.localScale.y * 1.2f; //magic number
			imageRectTransform.sizeDelta = size;
			boxCollider.size = new Vector3(size.x, size.y, 1.0f);
		}

        #endregion

    }
}
