export LD_LIBRARY_PATH := $(CURDIR)/stubs

stubs/libole32.so: stubs/invocr.c
	cc -shared -fPIC -o $@ $<

test: stubs/libole32.so
	dotnet test tests

example: stubs/libole32.so
	dotnet build -v q --nologo example
	mono example/bin/Debug/net48/Example.exe $(ID) $(FILE)

.PHONY: test example
