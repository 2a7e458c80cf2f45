namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Interface IFlowBar
	/// </summary>
	public interface IFlowBar
	{
		/// <summary>
		/// contains item
		/// </summary>		
		bool ContainsItem( IFlowItem value);

		/// <summary>
		/// Adds item
		/// </summary>
		void AddItem( IFlowItem item );
		
		/// <summary>
		/// Removes item
		/// </summary>
		void RemoveItem( int stepNumber );

		/// <summary>
		/// Shows the step
		/// </summary>
		void ShowStep( string stepName );

		/// <summary>
		/// Shows the step
		/// </summary>
		void ShowStep( int stepIndex );
		
		/// <summary>
		/// Enables the step
		/// </summary>
		void EnableStep( string stepName );
		
		/// <summary>
		/// Calculates item regions
		/// </summary>
		void CalculateItemRegions();
		
		/// <summary>
		/// Repaints the control
		/// </summary>
		void DoInvalidate();

	}
}
