// The calls every restraint controller answers to.
public interface IRestraintController
{
	void open();
	void close();
	void toggle();
	bool isOpened();
	bool isClosed();
	bool isOpening();
	bool isClosing();
}
