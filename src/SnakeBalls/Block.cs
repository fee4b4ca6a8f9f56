/*
 * Pooled block whose hit count is shown as text and tinted by BlockColorManager. Each Hit lowers
 * the count, pulses the image scale and refreshes the display. At zero or below, the block spawns
 * a particle effect and returns to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Block")]
	[ExecuteInEditMode]
	[SelectionBase]
	public class Block : SpawnItem
	{
		#region Props

		[SerializeField]
		int value = 0;
		public int Value { get { return value; } set { if(this.value != value) { this.value = value; OnValueChange(); } } }

        protected override float Extent { get { return boxCollider.size.y * colorImage.rectTransform.localScale.y * 0.5f; } }

        #endregion

        #region References

        public Text valueTextComponent;
		public Image colorImage;
        public BoxCollider boxCollider;
		public Animator animator;

        #endregion

		Tweener hitAnimTweener = null;

        #region Public

		public void Kill()
		{
			var blockFx = BlockFxFactory.Instance.CreateBlockFx();
			blockFx.transform.position = transform.position + Vector3.back;
			colorImage.transform.DOKill(false);
			// Resets any scale that a cut-short pulse may have left, so the pooled block is reused
			// at normal size.
			colorImage.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
			DestroyPoolInstance();
		}

		public void Hit()
		{
			// Decrements the field directly, bypassing the setter; OnValueChange below refreshes
			// the text and the color.
			--value;
			if(value <= 0)
			{
				Kill();
				return;
			}

			// A new pulse starts only when none is running, so rapid hits don't stack scale-ups.
			if(hitAnimTweener == null || !DOTween.IsTweening(hitAnimTweener.id))
			{
				colorImage.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
				hitAnimTweener = colorImage.transform.DOScale(new Vector3(0.0105f, 0.0105f, 1.0f), 0.1f).OnComplete(() =>
				{
					hitAnimTweener = colorImage.transform.DOScale(new Vector3(0.01f, 0.01f, 1.0f), 0.1f);
				});
			}

			OnValueChange();
		}

        #endregion

        #region Private

        private void OnValueChange()
		{
			valueTextComponent.text = value.ToString();
			var color = BlockColorManager.Instance.GetBlockColor(value);
			colorImage.color = color;
		}

        #endregion

    }
}
