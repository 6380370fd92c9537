using UnityEngine;

namespace DraneTro.Arch.View
{
	/// <summary>
	/// Base view.
	/// </summary>
	/// <typeparam name="TModel">The type of the view model.</typeparam>
	public abstract class KeyedUIView<TModel> : UIView<TModel>, IView<IHasKey>
		where TModel : IHasKey
	{
		IHasKey IView<IHasKey>.model
		{
			get { return model; }
			set { model = (TModel)value; }
		}

		/// <summary>
		/// The cast throws if the model is not a TModel.
		/// </summary>
		Vector2 IView<IHasKey>.CalcSize(IHasKey model)
		{
			return CalcSize((TModel)model);
		}
	}
}
